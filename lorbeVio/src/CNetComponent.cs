/*
 * Holds one component of a geometry as a COM-visible business object: its display settings,
 * position, rotation, coordinate type and flags, plus lists of nodes, lines and triangles, where
 * lines and triangles refer to nodes by name. A component is built either with defaults or from a
 * loaded DataRow, written back through ToDataRow, and saved with its children by CommitToDatabase
 * over one SQLite connection. Child edits flow through HandlePropertyChanged and
 * HandleListChanged, which rename or delete dependent lines and triangles when a node changes and
 * then pass the child's event on. The propertyChangedTemporarilyDisabled flag keeps those cascades
 * from re-entering the handler. Children already in the lists are only tracked after
 * AddEventHandlerForGeometryEditor runs or after they are added through this class.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common;
using System.ComponentModel;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    /// <summary>
    /// The fixed Guid, ComVisible and AutoDispatch expose this class to COM clients through
    /// late-bound dispatch, so its public members and fields make up what those clients can call,
    /// and renaming them changes that surface.
    /// </summary>
    [Guid("f4cac0f5-ddb6-460b-aa09-67ae5eb66566")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class CNetComponent : CNetBusinessObjectBase, INetDatabaseRowBusinessObject
    {
        /// <summary>
        /// Version stamp that ToDataRow writes into every saved row, and that VersionNumber reports
        /// while no other version has been set.
        /// </summary>
        private const int STORAGE_COMPONENT_VERSION1 = 20140113;
        /// <summary>
        /// Re-entry guard. HandlePropertyChanged sets it while it rewrites or deletes lines and
        /// triangles, so the change notifications those edits raise return early instead of being
        /// handled and forwarded a second time.
        /// </summary>
        private bool propertyChangedTemporarilyDisabled;

        #region
        /// <summary>
        /// Zero means no version was set; the VersionNumber getter then reports
        /// STORAGE_COMPONENT_VERSION1 instead.
        /// </summary>
        public int versionNumber = 0;
        public string name;
        public bool visibility = false;
        public int colorIndex = 0;
        public bool highlight = false;
        public bool drawSolid = false;
        public bool showLabel = false;
        public float x = 0;
        public float y = 0;
        public float z = 0;

        public float rotationX = 0;
        public float rotationY = 0;
        public float rotationZ = 0;
        public NetCoordType coordinateType;
        public long flags;

        /// <summary>
        /// Raised from HandlePropertyChanged to pass a child's PropertyChanged on, one event per
        /// child type, with the child as sender. They are not raised for changes that arrive while
        /// the guard is set, nor for a node rename that is turned into a suffixed name.
        /// </summary>
        internal event EventHandler<PropertyChangedEventArgs> NodePropertyChanged;
        internal event EventHandler<PropertyChangedEventArgs> LinePropertyChanged;
        internal event EventHandler<PropertyChangedEventArgs> TrianglePropertyChanged;
        #endregion

        public CNetComponent()
        {
            Init();
            Modified = false; // to avoid it's being set to Modified when constructing new objects via constructors
        }

        /// <summary>
        /// Gives every field a default through the property setters, including a fresh Id and the
        /// default flags, and marks the object new. Because these setters set Modified and raise
        /// notifications, both constructors reset Modified afterwards.
        /// </summary>
        public void Init()
        {
            this.IsNew = true;            
            this.Highlight = false;
            this.DrawSolid = false;            
            this.ShowLabel = false;
            this.Name = "none";
            this.Name = string.Empty;
            this.Visibility = true;
            this.CoordinateType = NetCoordType.COORD_RECT;
            this.ColorIndex = 0;
            this.Id = DBHelper.CreateNewId();
            this.Flags = DBH.FlagsDefaultValue; ;
        }

        /// <summary>
        /// Init runs first, so any field that InitDataRow does not reach keeps its default; the row
        /// values then overwrite the rest, including the Id that Init generated. Exceptions are
        /// only logged, so a bad row still yields an object rather than a throw.
        /// </summary>
        public CNetComponent(DataRow dr)
        {
            try
            {
                Init();
                this.InitDataRow(dr);
                Modified = false; // to avoid it's being set to Modified when constructing new objects via constructors
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Reads each column with a null default and converts it. When a value comes back null,
        /// Convert yields 0, false or an empty string, so it replaces the Init default with that
        /// value. Highlight and DrawSolid are not read here and keep their Init values.
        /// </summary>
        private void InitDataRow(DataRow dr)
        {
            try
            {
                this.Name = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._Name.ToString(), null));
                this.VersionNumber = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._VersionNumber.ToString(), null));
                this.Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._Id.ToString(), null));
                // The stored integer is cast to NetCoordType without a range check, so a number
                // outside the named values becomes an enum value that DisplayCoordinateType shows
                // as Rectangular.
                this.CoordinateType = (NetCoordType)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._CoordinateType.ToString(), null));
                this.Visibility = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._Visibility.ToString(), null));
                this.ColorIndex = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._ColorIndex.ToString(), null));
                this.ShowLabel = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._ShowLabel.ToString(), null));
                this.X = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._X.ToString(), null));
                this.Y = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._Y.ToString(), null));
                this.Z = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._Z.ToString(), null));
                this.RotationX = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._RotX.ToString(), null));
                this.RotationY = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._RotY.ToString(), null));
                this.RotationZ = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._RotZ.ToString(), null));
                this.Flags = Convert.ToInt64(DatabaseWrapper.GetDataRowFieldValue(dr, ComponentsColumns._Flags.ToString(), null));
                // Reached only when every conversion succeeded. If one throws, the fields set so
                // far stay, the rest keep their Init values, and IsNew stays true from Init.
                this.IsNew = false;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Wires this component to its existing children: each node, line and triangle reports
        /// property changes to HandlePropertyChanged, and each list reports additions to
        /// HandleListChanged. It detaches first because each removal drops one subscription, so
        /// calling this twice does not leave every change handled twice.
        /// </summary>
        public void AddEventHandlerForGeometryEditor()
        {
            try
            {
                this.RemoveEventHandlerForGeometryEditor();

                foreach (CNetNode node in this.Nodes)
                {
                    node.PropertyChanged += this.HandlePropertyChanged;
                }
                this.Nodes.ListChanged += this.HandleListChanged;

                foreach (CNetLine line in this.Lines)
                {
                    line.PropertyChanged += this.HandlePropertyChanged;
                }
                this.Lines.ListChanged += this.HandleListChanged;

                foreach (CNetTriangle tri in this.Triangles)
                {
                    tri.PropertyChanged += this.HandlePropertyChanged;
                }
                this.Triangles.ListChanged += this.HandleListChanged;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Mirrors AddEventHandlerForGeometryEditor over the current lists. Removing a handler that
        /// was never attached has no effect, so this also runs without error on a component that
        /// was never wired.
        /// </summary>
        private void RemoveEventHandlerForGeometryEditor()
        {
            try
            {
                foreach (CNetNode node in this.Nodes)
                {
                    node.PropertyChanged -= this.HandlePropertyChanged;
                }
                this.Nodes.ListChanged -= this.HandleListChanged;

                foreach (CNetLine line in this.Lines)
                {
                    line.PropertyChanged -= this.HandlePropertyChanged;
                }
                this.Lines.ListChanged -= this.HandleListChanged;

                foreach (CNetTriangle tri in this.Triangles)
                {
                    tri.PropertyChanged -= this.HandlePropertyChanged;
                }
                this.Triangles.ListChanged -= this.HandleListChanged;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        #region Getters and Setters
        /// <summary>
        /// Created on first access with this component as the list's parent. The setters swap lists
        /// without touching subscriptions: handlers stay on the old list and its items, and the new
        /// items are wired only by a later AddEventHandlerForGeometryEditor.
        /// </summary>
        public zalteNia.ParentedBindingList<lorbeVio.CNetNode> Nodes
        {
            get
            {
                if (nodes == null)
                    nodes = new zalteNia.ParentedBindingList<CNetNode>(this);
                return nodes;
            }
            set { nodes = value; }
        }
        public zalteNia.ParentedBindingList<lorbeVio.CNetLine> Lines
        {
            get
            {
                if (lines == null)
                    lines = new zalteNia.ParentedBindingList<CNetLine>(this);
                return lines;
            }
            set { lines = value; }
        }
        public zalteNia.ParentedBindingList<lorbeVio.CNetTriangle> Triangles
        {
            get
            {
                if (triangles == null)
                    triangles = new zalteNia.ParentedBindingList<CNetTriangle>(this);
                return triangles;
            }
            set { triangles = value; }
        }
        
        /*************************************************
        *  Database Wrappers
        * 
        * *************************************************/
        public string Name
        {
            // Always marks the component Modified and notifies, even when the same name is
            // assigned again, unlike the coordinate setters further down.
            get { return this.name; }
            set { this.name = value; Modified = true; NotifyPropertyChanged("Name"); }
        }
        /// <summary>
        /// Marks Modified but raises no notification itself; a change made through Hide raises one
        /// under the name Hide.
        /// </summary>
        public bool Visibility
        {
            get
            {
                return this.visibility;
            }
            set
            {
                this.visibility = value;
                Modified = true;
            }
        }
        /// <summary>
        /// Inverse view of Visibility whose setter returns early when nothing would change.
        /// Example: with Visibility true, Hide = true finds true != false, sets Visibility to false
        /// and raises Hide; a second Hide = true finds false == false and returns.
        /// </summary>
        public bool Hide
        {
            get
            {
                return !Visibility;
            }
            set
            {

                if (Visibility == !value)
                    return;
                Visibility = !value;
                NotifyPropertyChanged("Hide");
            }
        }
        /// <summary>
        /// Indexed color. The property DisplayColor gives the color name for an index.
        /// </summary>
        public int ColorIndex
        {

            get { return this.colorIndex; }
            set
            {
                this.colorIndex = value; Modified = true; NotifyPropertyChanged("ColorIndex");
            }
        }
        /// <summary>
        /// Maps ColorIndex 0 to 6 to a fixed colour name; any other index, negative or above 6,
        /// reads as Gray, the same as 0. Example: index 5 gives Cyan and index 9 gives Gray.
        /// </summary>
        public string DisplayColor
        {
            get
            {
                if (ColorIndex == 0)
                    return "Gray";
                else if (ColorIndex == 1)
                    return "Green";
                else if (ColorIndex == 2)
                    return "Yellow";
                else if (ColorIndex == 3)
                    return "Red";
                else if (ColorIndex == 4)
                    return "Magenta";
                else if (ColorIndex == 5)
                    return "Cyan";
                else if (ColorIndex == 6)
                    return "Blue";
                else
                    return "Gray";
            }
            // The reverse mapping matches names exactly and case-sensitively, so null, unknown
            // text and "gray" in lower case all set index 0. The value goes through ColorIndex, so
            // it marks Modified and notifies under ColorIndex.
            set
            {
                if (value == null)
                    ColorIndex = 0;
                else if (value.Equals("Gray"))
                    ColorIndex = 0;
                else if (value.Equals("Green"))
                    ColorIndex = 1;
                else if (value.Equals("Yellow"))
                    ColorIndex = 2;
                else if (value.Equals("Red"))
                    ColorIndex = 3;
                else if (value.Equals("Magenta"))
                    ColorIndex = 4;
                else if (value.Equals("Cyan"))
                    ColorIndex = 5;
                else if (value.Equals("Blue"))
                    ColorIndex = 6;
                else
                    ColorIndex = 0;
            }
        }
        /// <summary>
        /// Highlight and DrawSolid mark Modified but raise no notification, so bound views are not
        /// told when they change.
        /// </summary>
        public bool Highlight
        {

            get { return this.highlight; }
            set
            {
                this.highlight = value; Modified = true;
            }
        }
        public bool DrawSolid
        {

            get { return this.drawSolid; }
            set { this.drawSolid = value; Modified = true; }
        }
        /// <summary>
        /// An unset version of zero reads as STORAGE_COMPONENT_VERSION1. The setter neither marks
        /// Modified nor notifies, and ToDataRow writes the constant rather than this value.
        /// </summary>
        public int VersionNumber
        {
            get { if (this.versionNumber == 0) return CNetComponent.STORAGE_COMPONENT_VERSION1; else return versionNumber; }
            set { this.versionNumber = value; }
        }
        /// <summary>
        /// From here on, the setters return early on an equal value, so assigning the current value
        /// neither marks Modified nor notifies.
        /// </summary>
        public bool ShowLabel
        {

            get { return this.showLabel; }
            set
            {
                if (this.showLabel == value)
                    return;
                this.showLabel = value; Modified = true; NotifyPropertyChanged("ShowLabel");
            }
        }
        /// <summary>
        /// Float equality is exact, so any difference in the stored single-precision value, however
        /// small, counts as a change and notifies.
        /// </summary>
        public float X
        {

            get { return this.x; }
            set
            {
                if (this.x == value)
                    return;
                this.x = value; Modified = true; NotifyPropertyChanged("X");
            }
        }
        public float Y
        {

            get { return this.y; }
            set
            {
                if (this.y == value)
                    return;
                this.y = value; Modified = true; NotifyPropertyChanged("Y");
            }
        }
        public float Z
        {

            get { return this.z; }
            set
            {
                if (this.z == value)
                    return;
                this.z = value; Modified = true; NotifyPropertyChanged("Z");
            }
        }
        public float RotationX
        {

            get { return this.rotationX; }
            set
            {
                if (this.rotationX == value)
                    return;
                this.rotationX = value; Modified = true; NotifyPropertyChanged("RotationX");
            }
        }
        public float RotationY
        {

            get { return this.rotationY; }
            set
            {
                if (this.rotationY == value)
                    return;
                this.rotationY = value; Modified = true; NotifyPropertyChanged("RotationY");
            }
        }
        public float RotationZ
        {

            get { return this.rotationZ; }
            set
            {
                if (this.rotationZ == value)
                    return;
                this.rotationZ = value; Modified = true; NotifyPropertyChanged("RotationZ");
            }
        }
        /// <summary>
        /// Always marks Modified and notifies, even when the same value is assigned.
        /// </summary>
        public ELSAVIO.Common.Enums.NetCoordType CoordinateType
        {

            get { return this.coordinateType; }
            set
            {
                this.coordinateType = value; Modified = true; NotifyPropertyChanged("CoordinateType");
            }
        }
        //Used by the UI to display the coordinate type as text.
        public string DisplayCoordinateType
        {
            get
            {
                // COORD_RECT and any value outside the three named cases both read as Rectangular,
                // so an unknown number loaded from a row also shows as Rectangular.
                switch (this.CoordinateType)
                {
                    case NetCoordType.COORD_CYL:
                        return "Cylindrical";
                    case NetCoordType.COORD_RECT:
                        return "Rectangular";
                    case NetCoordType.COORD_SPHERE:
                        return "Spherical";
                    default:
                        return "Rectangular";
                }
            }
                
                
            // Writes through CoordinateType, so it marks Modified and notifies under
            // CoordinateType rather than DisplayCoordinateType. Text that matches none of the
            // three names falls back to COORD_RECT.
            set
            {
                if (value.Equals("Cylindrical"))
                    this.CoordinateType = NetCoordType.COORD_CYL;
                else if (value.Equals("Rectangular"))
                    this.CoordinateType = NetCoordType.COORD_RECT;
                else if (value.Equals("Spherical"))
                    this.CoordinateType = NetCoordType.COORD_SPHERE;
                else
                    this.CoordinateType = NetCoordType.COORD_RECT;
            }
            
        }
        /// <summary>
        /// Plain setter: changes to Flags, including those the Deleted setter makes, neither mark
        /// the component Modified nor raise a notification.
        /// </summary>
        public long Flags
        {

            get { return this.flags; }
            set
            {
                this.flags = value;
            }
        }
        public bool Deleted
        {
            get { return deleted; }
            // Only a real change is applied. Setting the flag sets the deleted bit in Flags.
            // Clearing it clears that bit.
            set
            {
                if (deleted == value)
                    return;

                deleted = value; 
                
                if(deleted)
                    Flags = PBCfg.FlagsSet(Flags, PBCfg.Flags.Deleted);
                else
                    Flags &= ~(long)PBCfg.Flags.Deleted;
                
                // Raised after Flags is updated, so a listener that reads Flags sees the new state
                // of the deleted bit.
                NotifyPropertyChanged("Deleted");
            }
        }

        #endregion

        #region Every Geometry object has a list of Nodes, A list of lines and a list of triangles

        /// <summary>
        /// Backing field for Deleted; it changes only through the Deleted setter, not in Init or
        /// InitDataRow.
        /// </summary>
        private bool deleted;
        /// <summary>
        /// Backing lists, created on first use by the Nodes, Lines and Triangles getters.
        /// </summary>
        private ParentedBindingList<CNetNode> nodes;
        private ParentedBindingList<CNetLine> lines;
        private ParentedBindingList<CNetTriangle> triangles;
       

        #endregion

        #region Events
        #region Event handlers

        /// <summary>
        /// Receives PropertyChanged from every wired child. For nodes it keeps names unique and
        /// carries renames and deletions over to the lines and triangles that name them, then
        /// forwards the event; line and triangle changes are only forwarded. It returns at once
        /// while the guard is set.
        /// </summary>
        private void HandlePropertyChanged(Object sender, PropertyChangedEventArgs args)
        {
            if (this.propertyChangedTemporarilyDisabled)
            {
                return;
            }

            if (sender is CNetNode)
            {
                CNetNode node = sender as CNetNode;
                // A rename to a name held by another non-deleted node is replaced with that name
                // plus _2, and this call then returns without rewriting references or forwarding
                // the event. Example: with nodes 1 and 2, renaming 2 to 1 turns it into 1_2.
                if(node != null && args.PropertyName.Equals("Name"))
                {
                    bool reset = false;
                    // A null name skips the duplicate check but still goes through the reference
                    // rewrite below.
                    if (node.Name != null)
                    {
                        foreach (CNetNode cNet in this.Nodes)
                        {
                            if (cNet.Deleted) continue;

                            if (node.Name.Equals(cNet.Name) && node != cNet)
                            {
                                reset = true;
                                break;
                            }
                        }
                        if (reset)
                        {
                            node.NameWithoutChangingOldName = node.Name + "_2";
                            return;
                        }
                    }
                    
                    this.propertyChangedTemporarilyDisabled = true;

                    foreach (CNetLine line in this.Lines)
                    {
                        if (line.Deleted) continue;

                        if (line.Node1 != null && line.Node1.Equals(node.OldName))
                        {
                            line.Node1 = node.Name;
                        }
                        if (line.Node2 != null && line.Node2.Equals(node.OldName))
                        {
                            line.Node2 = node.Name;
                        }
                    }
                    foreach (CNetTriangle tri in this.Triangles)
                    {
                        if (tri.Deleted) continue;
                        if (tri.Node1 != null && tri.Node1.Equals(node.OldName))
                        {
                            tri.Node1 = node.Name;
                        }
                        if (tri.Node2 != null && tri.Node2.Equals(node.OldName))
                        {
                            tri.Node2 = node.Name;
                        }
                        if (tri.Node3 != null && tri.Node3.Equals(node.OldName))
                        {
                            tri.Node3 = node.Name;
                        }
                    }

                    this.propertyChangedTemporarilyDisabled = false;
                }
                //Delete Lines and Triangles that use this node
                else if(node != null && args.PropertyName.Equals("Deleted"))
                {
                    // Runs on every Deleted notification from a node and matches dependants by the
                    // node's current name; the guard stops the lines' and triangles' own Deleted
                    // notifications from being handled or forwarded.
                    this.propertyChangedTemporarilyDisabled = true;

                    // Walks backwards so that removing index i does not shift entries not yet
                    // visited. A line naming the node at either end is marked deleted and
                    // detached. Any line that is deleted and still new, including one deleted
                    // earlier, is removed outright, while saved lines stay in the list marked
                    // deleted.
                    for (int i = this.Lines.Count - 1; i >= 0; i--)
                    {
                        CNetLine line = this.Lines[i];

                        if (line.Node1 != null && line.Node1.Equals(node.Name))
                        {
                            line.Deleted = true;
                            line.PropertyChanged -= this.HandlePropertyChanged;
                        }
                        else if (line.Node2 != null && line.Node2.Equals(node.Name))
                        {
                            line.Deleted = true;
                            line.PropertyChanged -= this.HandlePropertyChanged;
                        }
                        if (line.Deleted && line.IsNew)
                            this.Lines.Remove(line);
                    }
                    // Same pass for triangles, matching any of the three corners. The else-if
                    // chain marks and detaches each triangle once, even if it names the node more
                    // than once.
                    for (int i = this.Triangles.Count - 1; i >= 0; i--)
                    {
                        CNetTriangle tri = this.Triangles[i];

                        if (tri.Node1 != null && tri.Node1.Equals(node.Name))
                        {
                            tri.Deleted = true;
                            tri.PropertyChanged -= this.HandlePropertyChanged;
                        }
                        else if (tri.Node2 != null && tri.Node2.Equals(node.Name))
                        {
                            tri.Deleted = true;
                            tri.PropertyChanged -= this.HandlePropertyChanged;
                        }
                        else if (tri.Node3 != null && tri.Node3.Equals(node.Name))
                        {
                            tri.Deleted = true;
                            tri.PropertyChanged -= this.HandlePropertyChanged;
                        }
                        if (tri.Deleted && tri.IsNew)
                            this.Triangles.Remove(tri);
                    }
                    this.propertyChangedTemporarilyDisabled = false;
                }
                
                // Forwarded after the rename or delete cascade, and for every other node property
                // that neither branch handles.
                this.NodePropertyChanged?.Invoke(sender, args);

            }
            else if (sender is CNetLine)
            {
                this.LinePropertyChanged?.Invoke(sender, args);
            }
            else if (sender is CNetTriangle)
            {
                this.TrianglePropertyChanged?.Invoke(sender, args);
            }
        }

        /// <summary>
        /// Tells which list raised the event by casting sender to each BindingList type in turn.
        /// Only ItemAdded is handled: the new item gets this component as Parent, is marked new and
        /// gets HandlePropertyChanged. Removals, moves and resets are ignored, so a removed item
        /// keeps its subscription unless the caller detaches it, as the Delete methods do.
        /// </summary>
        internal void HandleListChanged(object sender, ListChangedEventArgs args)
        {
            BindingList<CNetNode> nodes = sender as BindingList<CNetNode>;
            if (nodes != null)
            {
                switch (args.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                        // NewIndex is the position of the added item in the list that raised the
                        // event.
                        CNetNode node = nodes[args.NewIndex];
                        node.Parent = this;
                        node.IsNew = true;
                        node.PropertyChanged += this.HandlePropertyChanged;
                        break;
                }
            }
            else
            {
                BindingList<CNetLine> lines = sender as BindingList<CNetLine>;
                if (lines != null)
                {
                    switch (args.ListChangedType)
                    {
                        case ListChangedType.ItemAdded:
                            CNetLine line = lines[args.NewIndex];
                            line.Parent = this;
                            line.IsNew = true;
                            line.PropertyChanged += this.HandlePropertyChanged;
                            break;
                    }
                }
                else
                {
                    BindingList<CNetTriangle> triangles = sender as BindingList<CNetTriangle>;
                    if (triangles != null)
                    {
                        switch (args.ListChangedType)
                        {
                            case ListChangedType.ItemAdded:
                                CNetTriangle tri = triangles[args.NewIndex];
                                tri.Parent = this;
                                tri.IsNew = true;
                                tri.PropertyChanged += this.HandlePropertyChanged;
                                break;
                        }
                    }
                }
            }
        }
        #endregion
        #endregion


        #region Geometry manipulation functions
        public void AddLines(List<CNetLine> lines)
        {
            bool reset;
            foreach (CNetLine line in lines)
            {
                reset = false;
                //Check that we don't already have this line
                foreach (CNetLine oldLine in this.Lines)
                {
                    if ((oldLine.Node1.Equals(line.Node1) || oldLine.Node2.Equals(line.Node1)) && !oldLine.Deleted)
                    {
                        if ((oldLine.Node1.Equals(line.Node2) || oldLine.Node2.Equals(line.Node2)) && !oldLine.Deleted)
                        {
                            reset = true;
                            break;
                        }
                    }
                }
                if (!reset)
                    this.Lines.Add(line);
            }
            // Every default line is removed, saved or not, walking backwards so that RemoveAt does
            // not skip the next entry.
            for (int i = this.Lines.Count - 1; i >= 0; i--)
            {
                if (this.Lines[i].IsDefaultLine)
                    this.Lines.RemoveAt(i);
            }
        }
        /// <summary>
        /// ListChanged is unhooked around the Add so HandleListChanged does not also subscribe the
        /// node. The handler is attached once by hand, and the list handler is then hooked again.
        /// </summary>
        public void AddEmptyNode()
        {
            try
            {
                this.Nodes.ListChanged -= this.HandleListChanged;

                CNetNode node = new CNetNode();
                node.IsNew = true;
                this.Nodes.Add(node);

                node.PropertyChanged += this.HandlePropertyChanged;
                this.Nodes.ListChanged += this.HandleListChanged;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Suppresses ListChanged for the batch so each node is subscribed only once, by hand
        /// before its Add. Because no ItemAdded event fires, HandleListChanged does not set Parent
        /// or IsNew on these nodes. Default nodes still marked new are then removed, incoming ones
        /// included, and the finally block turns events back on even after a failure.
        /// </summary>
        public void AddNodes(List<CNetNode> nodes)
        {
            try
            {
                this.Nodes.RaiseListChangedEvents = false;

                foreach (CNetNode node in nodes)
                {
                    node.PropertyChanged += this.HandlePropertyChanged;
                    this.Nodes.Add(node);
                }
                for (int i = this.Nodes.Count - 1; i >= 0; i--)
                {
                    if (this.Nodes[i].IsDefaultNode && this.Nodes[i].IsNew)
                        this.Nodes.RemoveAt(i);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            finally
            {
                this.Nodes.RaiseListChangedEvents = true;
            }
        }
        /// <summary>
        /// The line is marked new and subscribed before it joins Lines, and adding it raises
        /// ItemAdded to whatever handler the list has.
        /// </summary>
        public void AddEmptyLine()
        {
            try
            {
                CNetLine line = new CNetLine();
                line.IsNew = true;
                line.PropertyChanged += this.HandlePropertyChanged;
                this.Lines.Add(line);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Adds a line between two node names without a duplicate check, then removes every default
        /// line still marked new, which includes the one just added if it counts as default.
        /// </summary>
        public void AddLine(string node1, string node2)
        {
            try
            {
                CNetLine line = new CNetLine(node1, node2);
                this.Lines.Add(line);
                line.IsNew = true;
                line.PropertyChanged += this.HandlePropertyChanged;
                for (int i = this.Lines.Count - 1; i >= 0; i--)
                {
                    if (this.Lines[i].IsDefaultLine && this.Lines[i].IsNew)
                        this.Lines.RemoveAt(i);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Same steps as AddEmptyLine for an empty triangle.
        /// </summary>
        public void AddEmptyTriangle()
        {
            try
            {
                CNetTriangle tri = new CNetTriangle();
                tri.IsNew = true;
                tri.PropertyChanged += this.HandlePropertyChanged;
                this.Triangles.Add(tri);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Sets the three corners and IsNew in the initializer, subscribes, adds, and then prunes
        /// default triangles still marked new, the added one too if it counts as default. No
        /// duplicate check is made.
        /// </summary>
        public void AddTriangle(string node1, string node2, string node3)
        {
            try
            {
                CNetTriangle tri = new CNetTriangle()
                {
                    Node1 = node1,
                    Node2 = node2,
                    Node3 = node3,
                    IsNew = true
                };
                tri.PropertyChanged += this.HandlePropertyChanged;
                this.Triangles.Add(tri);
                for (int i = this.Triangles.Count - 1; i >= 0; i--)
                {
                    if (this.Triangles[i].IsDefaultTriangle && this.Triangles[i].IsNew)
                        this.Triangles.RemoveAt(i);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Deleted is set while this component's handler is still attached, so if the node raises a
        /// Deleted notification, HandlePropertyChanged deletes its lines and triangles first; the
        /// node is then detached and removed from Nodes. Null entries are skipped, and an exception
        /// is logged and ends the loop, leaving later nodes untouched.
        /// </summary>
        public void DeleteNodes(List<CNetNode> nodes)
        {
            try
            {
                foreach (CNetNode node in nodes)
                {
                    if (node == null)
                        continue;

                    Logger.Debug("Delete node with name {0} and id {1}", node.Name, node.Id);
                    node.Deleted = true;
                    node.PropertyChanged -= this.HandlePropertyChanged;
                    this.Nodes.Remove(node);
                }

            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Finds a line joining the two names in either order, searching from the end, then marks
        /// it deleted, detaches it, removes it and returns it. Only the first match is removed, and
        /// null comes back when none matches. Example: DeleteLine("2", "1") removes a line stored
        /// as 1-2.
        /// </summary>
        public CNetLine DeleteLine(string node1, string node2)
        {
            for (int i = this.Lines.Count - 1; i >= 0; i--)
            {
                if (this.Lines[i] == null)
                    continue;
                if (this.Lines[i].Node1.Equals(node1) || this.Lines[i].Node2.Equals(node1))
                {
                    if (this.Lines[i].Node1.Equals(node2) || this.Lines[i].Node2.Equals(node2))
                    {
                        CNetLine line = this.Lines[i];
                        Logger.Debug("Delete line with id {0}", this.Lines[i].Id);
                        line.Deleted = true;
                        line.PropertyChanged -= this.HandlePropertyChanged;
                        this.Lines.RemoveAt(i);
                        return line;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Same steps for each given line, skipping null entries; unlike DeleteNodes it has no
        /// catch, so an exception reaches the caller.
        /// </summary>
        internal void DeleteLines(List<CNetLine> lines)
        {
            foreach (CNetLine line in lines)
            {
                if (line == null)
                    continue;

                Logger.Debug("Delete line with id {0}", line.Id);
                line.Deleted = true;
                line.PropertyChanged -= this.HandlePropertyChanged;
                this.Lines.Remove(line);

            }
        }

        /// <summary>
        /// Matches a triangle that contains all three names in any order, searching from the end;
        /// example: a triangle stored as 3, 1, 2 matches a request for 1, 2, 3. The first match is
        /// marked deleted, detached, removed and returned, or null comes back when none matches.
        /// </summary>
        public CNetTriangle DeleteTriangle(string node1, string node2, string node3)
        {
            for (int i = this.Triangles.Count - 1; i >= 0; i--)
            {
                if (this.Triangles[i].Node1.Equals(node1) || this.Triangles[i].Node2.Equals(node1) || this.Triangles[i].Node3.Equals(node1))
                {
                    if (this.Triangles[i].Node1.Equals(node2) || this.Triangles[i].Node2.Equals(node2) || this.Triangles[i].Node3.Equals(node2))
                    {
                        if (this.Triangles[i].Node1.Equals(node3) || this.Triangles[i].Node2.Equals(node3) || this.Triangles[i].Node3.Equals(node3))
                        {
                            CNetTriangle tri = this.Triangles[i];
                            tri.Deleted = true;
                            tri.PropertyChanged -= this.HandlePropertyChanged;
                            this.Triangles.RemoveAt(i);
                            Logger.Debug("Delete triangle with id {0}", tri.Id);
                            return tri;
                        }

                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Same steps for each given triangle, skipping null entries; an exception is logged and
        /// ends the loop.
        /// </summary>
        internal void DeleteTriangles(List<CNetTriangle> triangles)
        {
            try
            {
                foreach (CNetTriangle tri in triangles)
                {
                    if (tri == null)
                        continue;

                    Logger.Debug("Delete triangle with id {0}", tri.Id);
                    tri.Deleted = true;
                    tri.PropertyChanged -= this.HandlePropertyChanged;
                    this.Triangles.Remove(tri);

                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Returns the largest node name that parses as an int among non-deleted nodes, or 0 when
        /// none does. Example: names 3, 10 and A, plus a deleted node 12, give 10. Because the
        /// maximum starts at 0, names that parse to zero or a negative number never change the
        /// result.
        /// </summary>
        public int GetHighestNodeName()
        {
            try
            {
                int maxnodeNumber = 0;
                foreach (CNetNode node in this.Nodes)
                {
                    if (node.Deleted) continue;

                    int result;
                    if (int.TryParse(node.Name, out result))
                    {
                        if (result > maxnodeNumber)
                            maxnodeNumber = result;
                    }
                }
                return maxnodeNumber;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return 0;
            }
        }
        /// <summary>
        /// True only when the name is null, empty or whitespace, every position and rotation is
        /// exactly zero, the label is off and the component is visible. Colour, coordinate type,
        /// flags and the child lists are not considered.
        /// </summary>
        public bool IsDefaultComponent
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.Name) && this.X == 0 && this.Y == 0
                    && this.Z == 0 && this.ShowLabel == false && this.Hide == false && this.RotationX == 0 && this.RotationY == 0
                    && this.RotationZ == 0;
            }
        }
        #endregion


        #region Database Functions
        /// <summary>
        /// Id of the Parent held by the base class; ToDataRow stores it as the component's geometry
        /// link.
        /// </summary>
        public string GeometryId => Parent.Id;

        /// <summary>
        /// Writes this component's values into the given data row
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="commitType"></param>
        /// <returns></returns>
        public bool ToDataRow(DataRow dr, eCommitType commitType)
        {
            try
            {
                // An insert gives the component a fresh Id before writing, replacing the one from
                // Init or from a loaded row, so the object's own Id changes as a side effect.
                if (commitType == eCommitType.Insert)
                    this.Id = ELSAVIO.Common.DBHelper.CreateNewId();

                // The version column gets the constant as text, whatever VersionNumber holds.
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._VersionNumber.ToString(), CNetComponent.STORAGE_COMPONENT_VERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._Id.ToString(), this.Id);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._GeometryId.ToString(), GeometryId);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._Name.ToString(), this.Name);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._CoordinateType.ToString(), this.CoordinateType);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._Visibility.ToString(), this.Visibility);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._ColorIndex.ToString(), this.ColorIndex);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._ShowLabel.ToString(), this.ShowLabel);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._Highlight.ToString(), this.Highlight);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._DrawSolid.ToString(), this.DrawSolid);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._X.ToString(), this.X);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._Y.ToString(), this.Y);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._Z.ToString(), this.Z);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._RotX.ToString(), this.RotationX);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._RotY.ToString(), this.RotationY);
                DatabaseWrapper.SetDataRowFieldValue(dr, ComponentsColumns._RotZ.ToString(), this.RotationZ);
                DatabaseWrapper.SetDataRowFieldValue(dr, GeometriesColumns._Flags.ToString(), this.Flags);

                return true;
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }

            // Reached only when a write throws. The exception is logged, and the fields written
            // before it remain in the row.
            return false;
        }

        /// <summary>
        /// Writes the component row and then its nodes, lines and triangles on one connection; an
        /// empty list is skipped. A failure on the component or the nodes stops the rest. A
        /// failure on the lines is logged, and the triangles are still written; the result is then
        /// false. No transaction is shown, so rows already written stay written.
        /// </summary>
        public bool CommitToDatabase(ELSAVIO.Common.Enums.eCommitType commitType, string projectFilename)
        {
            bool successful = true;
            try
            {
                // The using block disposes the connection on every exit, including the early
                // returns after a failed step.
                using (var connection = DBH.NewSqliteConnection(projectFilename))
                {
                    connection.Open();

                    successful = DatabaseWrapper.CommitRowToDatabase<CNetComponent>(connection, Table.Components, this, commitType);

                    if (!successful)
                    {
                        Logger.Error("[Component]: CommitToDatabase - failed to commit component item");
                        return successful;
                    }
                    
                    // A Count of zero short-circuits the ||, so this step counts as a success
                    // without a call for an empty list.
                    successful = this.Nodes.Count == 0 || DatabaseWrapper.CommitRowsToDatabase<CNetNode>(connection, Table.Nodes, this.Nodes, commitType);

                    if (!successful)
                    {
                        Logger.Error("[Component]: CommitToDatabase - failed to commit node items");
                        return successful;
                    }

                    successful = this.Lines.Count == 0 || DatabaseWrapper.CommitRowsToDatabase<CNetLine>(connection, Table.Lines, this.Lines, commitType);


                    if (!successful)
                    {
                        Logger.Error("[Component]: CommitToDatabase - failed to commit lines items");
                    }

                    bool trianglesSuccessful = this.Triangles.Count == 0 || DatabaseWrapper.CommitRowsToDatabase<CNetTriangle>(connection, Table.Triangles, this.Triangles, commitType);
                    // The &= keeps an earlier line failure. Example: if the lines fail and the
                    // triangles succeed, false && true leaves successful false.
                    successful &= trianglesSuccessful;


                    if (!trianglesSuccessful)
                    {
                        Logger.Error("[Component]: CommitToDatabase - failed to commit triangles items");
                    }
                }
            }
            catch (Exception e)
            {
                // An exception thrown while opening or writing, rather than a step reporting
                // false, also lands here and makes the result false.
                Logger.Error(e);
                successful = false;
            }
            return successful;
        }

         #endregion
    }
}
