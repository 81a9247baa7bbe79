/*
 * Holds one geometry (name, coordinate type, flags) and a lazily created list of components, each
 * carrying nodes, lines and triangles. Objects are built either fresh, with a new Id and default
 * flags, or from a database row, and most property setters mark them Modified. For the geometry
 * editor, AddEventHandlerForGeometryEditor subscribes to each component's change events. Node,
 * line and triangle changes are then re-raised through this object's own events, and a duplicate
 * component name gets a suffix. CommitToDatabase writes the geometry row, then each component and
 * its child rows, over one SQLite connection. It clears new and modified state as writes succeed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using zalteNia;
using System.ComponentModel;


namespace lorbeVio
{
    /// <summary>class CNetGeometry - definition of Geometry object</summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("ba4a8e9b-86f9-4922-8283-721bdc579e99")]
    [ComVisible(true)]
    public class CNetGeometry : CNetBusinessObjectBase, INetDatabaseRowBusinessObject
    {
        #region constants

        /// <summary>
        /// Storage format stamp that ToDataRow writes into every row, and that VersionNumber
        /// reports when no version has been loaded.
        /// </summary>
        private const int STORAGE_GEOMETRY_VERSION1 = 20140113;

        #endregion preset

        #region public variables

        /// <summary>
        /// Raw backing field; zero means unset, and the VersionNumber getter then reports
        /// STORAGE_GEOMETRY_VERSION1 instead.
        /// </summary>
        public int versionNumber;

        /// <summary>
        /// These three events are raised by HandlePropertyChanged with the original node, line or
        /// triangle as sender, once editor handlers are attached.
        /// </summary>
        public event PropertyChangedEventHandler NodePropertyChanged;
        public event PropertyChangedEventHandler LinePropertyChanged;
        public event PropertyChangedEventHandler TrianglePropertyChanged;

        public bool OverallModified { get; set; } = false; //Used in Geometry editor
        public string name;
        public NetCoordType coordinateType;
        public long flags;
        public int nameId;


        #endregion public variables

        #region private variables

        /// <summary>
        /// Backing field for Deleted; the Deleted setter keeps it in step with the Deleted bit of
        /// Flags.
        /// </summary>
        private bool deleted;
        /// <summary>
        /// Created on first read of Components, so reads through the property never see null.
        /// </summary>
        private ParentedBindingList<CNetComponent> components;

        #endregion private variables

        #region constructors

        /// <summary>
        /// Init assigns through setters that mark the object modified, so Modified is reset
        /// afterwards to start clean.
        /// </summary>
        public CNetGeometry()
        {
            Init();
            this.Modified = false;
        }

        /// <summary>
        /// Loads a stored geometry. Any exception is logged and swallowed, so a bad row yields a
        /// partly filled object rather than a throw.
        /// </summary>
        public CNetGeometry(DataRow dr)
        {
            try
            {
                InitDataRow(dr);
                this.Modified = false;
            }
            catch(Exception ex)
            {
                Logger.Error(ex, 53, ".ctor");
            }
        }

        private void InitDataRow(DataRow dr)
        {
            try
            {
                // Init runs first to set defaults; the Id it generates is overwritten by the
                // stored Id read below.
                Init();

                this.Name = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, GeometriesColumns._Name.ToString()));
                this.VersionNumber = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, GeometriesColumns._VersionNumber.ToString()));
                this.Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, GeometriesColumns._Id.ToString()));
                // The stored integer is cast straight to NetCoordType; no range check is made at
                // this point.
                this.CoordinateType = (NetCoordType)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, GeometriesColumns._CoordinateType.ToString()));
                this.Flags = Convert.ToInt64(DatabaseWrapper.GetDataRowFieldValue(dr, GeometriesColumns._Flags.ToString()));

                // Reached only when every field read above succeeded; otherwise the catch leaves
                // IsNew untouched.
                this.IsNew = false;
            }
            catch(Exception ex)
            {
                // Errors are logged here and not rethrown, so the constructor's own catch only
                // sees failures raised outside this method.
                Logger.Error(ex, 73, "InitDataRow");
            }
        }

        /// <summary>
        /// Name is assigned after this() has reset Modified, so a geometry built with a name starts
        /// out Modified.
        /// </summary>
        public CNetGeometry(string name)
            : this()
        {
            this.Name = name;
        }

        /// <summary>
        /// Sets rectangular coordinates, a freshly created Id and default flags; name and
        /// components are left as they are.
        /// </summary>
        public void Init()
        {
            this.CoordinateType = NetCoordType.COORD_RECT;

            this.Id = DBHelper.CreateNewId();
            this.Flags = DBH.FlagsDefaultValue;
        }


        /// <summary>
        /// Attached by AddEventHandlerForGeometryEditor and handles additions only. The new
        /// component is parented to this geometry, marked new and wired into the same handlers as
        /// existing components, so its later edits reach the editor. Removals need nothing here
        /// because DeleteComponents detaches the handlers itself.
        /// </summary>
        private void HandleListChanged(object sender, ListChangedEventArgs args)
        {
            if(args.ListChangedType == ListChangedType.ItemAdded)
            {
                BindingList<CNetComponent> list = sender as BindingList<CNetComponent>;
                if (list != null)
                {
                    CNetComponent item = list[args.NewIndex];
                    item.Parent = this;
                    item.IsNew = true;
                    item.PropertyChanged += new PropertyChangedEventHandler(HandlePropertyChanged);
                    item.NodePropertyChanged += new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                    item.LinePropertyChanged += new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                    item.TrianglePropertyChanged += new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                    item.AddEventHandlerForGeometryEditor();
                }
            }
        }

        /// <summary>
        /// Routes child events by sender type, checked in this order: node, line, triangle, each
        /// re-raised on its own event. Any other component change is forwarded as this geometry's
        /// PropertyChanged, unless it is a Name change that collides with another live component,
        /// which is renamed instead.
        /// </summary>
        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (sender is CNetNode)
            {
                NodePropertyChanged?.Invoke(sender, args);
            }
            else
            {
                if (sender is CNetLine)
                {
                    LinePropertyChanged?.Invoke(sender, args);
                }
                else
                {
                    if (sender is CNetTriangle)
                    {
                        TrianglePropertyChanged?.Invoke(sender, args);
                    }
                    else
                    {
                        if (sender is CNetComponent)
                        {
                            if (args.PropertyName.Equals("Name"))
                            {
                                bool multiple = false;
                                CNetComponent newCp = sender as CNetComponent;
                                if (newCp != null && newCp.Name != null)
                                {
                                    // Deleted components and the sender itself are excluded, so a
                                    // name freed by a deletion can be reused without a suffix.
                                    foreach (CNetComponent oldCp in this.Components)
                                    {
                                        if (oldCp.Deleted)
                                        {
                                            continue;
                                        }
                                        if (newCp.Name.Equals(oldCp.Name) && !ReferenceEquals(newCp, oldCp))
                                        {
                                            multiple = true;
                                            break;
                                        }
                                    }

                                    if (multiple)
                                    {
                                        // Example: renaming a component to "Beam" while another
                                        // live component is already "Beam" turns it into "Beam_2";
                                        // this pass then returns without forwarding.
                                        newCp.Name = newCp.Name + "_2";
                                        return;//Return to prevent PropertyChanged event in Geometry model
                                    }
                                }
                            }
                            //forward whole component property changed for deleting child from Geometry
                            NotifyPropertyChanged(args.PropertyName);
                        }
                    }
                }
            }
        }

        /// <summary> Add new empty component in geometry</summary>
        public void AddEmptyComponent()
        {
            try
            {
                // The component is marked new so CommitToDatabase inserts it; PropertyChanged is
                // hooked here whether or not editor handlers are attached.
                CNetComponent empty = new CNetComponent();
                empty.IsNew = true;
                empty.PropertyChanged += new PropertyChangedEventHandler(HandlePropertyChanged);
                this.Components.Add(empty);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 169, "AddEmptyComponent");
            }
        }

        /// <summary> Add new line in component</summary>
        public void AddLine(string componentName, string node1, string node2)
        {
            // Gives the line to the first non-deleted component whose name matches; when none
            // matches, nothing happens and nothing is reported.
            foreach (CNetComponent component in Components)
            {
                if (component.Deleted)
                {
                    continue;
                }
                CNetComponent cNetComponent = component;
                if (cNetComponent.Name == componentName)
                {
                    cNetComponent.AddLine(node1,node2);
                    break;
                }
            }
        }

        /// <summary> Add new triangle in component</summary>
        public void AddTriangle(string componentName, string node1, string node2, string node3)
        {
            // Same lookup as AddLine: the first live component with that name gets the triangle,
            // and no match is a silent no-op.
            foreach (CNetComponent component in Components)
            {
                if (component.Deleted)
                {
                    continue;
                }
                CNetComponent cNetComponent = component;
                if (cNetComponent.Name.Equals(componentName))
                {
                    cNetComponent.AddTriangle(node1, node2, node3);
                    break;
                }
            }
        }

        /// <summary> Delete components </summary>
        public void DeleteComponents(List<CNetComponent> components)
        {
            try
            {
                // Walks backwards so RemoveAt(i) only shifts entries already visited; e.g. with
                // three components, removing index 2 still leaves indexes 0 and 1 to check.
                for (int i = this.Components.Count - 1; i >= 0; i--)
                {
                    foreach (CNetComponent delCP in components)
                    {
                        if (delCP == null)
                        {
                            continue;
                        }
                        // Matches by Id rather than by reference, so another instance carrying the
                        // same Id also removes the entry; null entries in the argument list are
                        // skipped.
                        if (this.Components[i].Id == delCP.Id)
                        {
                            Logger.Debug("Delete component with name {0} and id {1}", this.Components[i].Name, this.Components[i].Id);
                            // Deleted is set while the handlers are still attached, so any change
                            // event it raises still reaches HandlePropertyChanged; the handlers
                            // are detached before the entry leaves the list.
                            this.Components[i].Deleted = true;
                            this.Components[i].PropertyChanged -= new PropertyChangedEventHandler(HandlePropertyChanged);
                            this.Components[i].LinePropertyChanged -= new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                            this.Components[i].NodePropertyChanged -= new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                            this.Components[i].TrianglePropertyChanged -= new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                            this.Components.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 235, "DeleteComponents");
            }
        }

        /// <summary> Delete nodes in component</summary>
        public void DeleteNodes(CNetComponent cNetComponent, List<CNetNode> nodes)
        {
            try
            {
                // Finds the component by Id, including deleted ones, and lets it delete the nodes;
                // exceptions are logged, not thrown.
                foreach (CNetComponent current in Components)
                {
                    if (current.Id == cNetComponent.Id)
                    {
                        CNetComponent component = current;
                        component.DeleteNodes(nodes);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 255, "DeleteNodes");
            }
        }

        /// <summary> Delete lines in component</summary>
        public void DeleteLines(CNetComponent cNetComponent, List<CNetLine> lines)
        {
            try
            {
                // Unlike DeleteNodes, no lookup in Components is made; the given component deletes
                // the lines itself, and exceptions are logged.
                cNetComponent.DeleteLines(lines);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 267, "DeleteLines");
            }
        }

        /// <summary>Delete line in component</summary>
        public CNetLine DeleteLine(string componentName, string node1, string node2)
        {
            // Returns what the first live component with the given name returns, or null when no
            // live component has that name.
            foreach (CNetComponent component in Components)
            {
                if (component.Deleted)
                {
                    continue;
                }
                CNetComponent cNetComponent = component;
                if (cNetComponent.Name.Equals(componentName))
                {
                    return cNetComponent.DeleteLine(node1, node2);
                }
            }
            return null;
        }

        /// <summary> Delete triangles in component</summary>
        public void DeleteTriangles(CNetComponent cNetComponent, List<CNetTriangle> triangles)
        {
            try
            {
                // Same pattern as DeleteLines: the passed component does the work and any
                // exception is only logged.
                cNetComponent.DeleteTriangles(triangles);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 296, "DeleteTriangles");
            }
        }

        /// <summary>Delete triangle in component</summary>
        public CNetTriangle DeleteTriangle(string componentName, string node1, string node2, string node3)
        {
            try
            {
                // This lookup does not skip deleted components. When no name matches, the
                // resulting exception is logged and null is returned, so the caller sees the same
                // result as a miss.
                CNetComponent cNetComponent = Components.FirstOrDefault(x => x.Name.Equals(componentName));

                return cNetComponent.DeleteTriangle(node1, node2, node3);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 309, "DeleteTriangle");
                return null;
            }
        }

        #endregion constructors

        #region properties

        /// <summary>property Name</summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // Set on every assignment, even when the value is unchanged; CoordinateType and
                // NameId behave the same way.
                this.Modified = true;
            }
        }

        /// <summary>property CoordinateType</summary>
        public NetCoordType CoordinateType
        {
            get { return coordinateType; }
            set
            {
                coordinateType = value;
                this.Modified = true;
            }
        }

        /// <summary>Property NameId</summary>
        public int NameId
        {
            get { return nameId; }
            set
            {
                nameId = value;
                this.Modified = true;
            }
        }

        /// <summary>Property Components</summary>
        public ParentedBindingList<CNetComponent> Components
        {
            get
            {
                // Lazily created with this geometry as parent; assigning null through the setter
                // makes the next read create a new, empty list.
                if (components == null)
                {
                    components = new ParentedBindingList<CNetComponent>(this);
                }
                return components;
            }
            set { components = value; }
        }

        #endregion properties

        #region serialization and DB I/O

        //Prepare Geometry object for Geometry editor. Add event handler for editing purpose
        public void AddEventHandlerForGeometryEditor()
        {
            // Detaches first so that a second call does not double-subscribe, which would raise
            // each event twice.
            RemoveEventHandlerForGeometryEditor();
            if (Components != null)
            {
                foreach (CNetComponent component in Components)
                {
                    component.PropertyChanged += new PropertyChangedEventHandler(HandlePropertyChanged);
                    component.LinePropertyChanged += new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                    component.NodePropertyChanged += new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                    component.TrianglePropertyChanged += new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                    // Each component does the same setup for its own children.
                    component.AddEventHandlerForGeometryEditor();
                }
                // Subscribes to list additions so components added later are wired the same way as
                // the existing ones.
                this.Components.ListChanged += new ListChangedEventHandler(HandleListChanged);
            }
        }

        //To prevent unwanted event due to multiple AddEventHandlerForGeometryEditor call
        private void RemoveEventHandlerForGeometryEditor()
        {
            if (Components != null)
            {
                // Removing a delegate built from the same method and target detaches the earlier
                // subscription; removing one never added does nothing.
                this.Components.ListChanged -= new ListChangedEventHandler(HandleListChanged);
                foreach (CNetComponent component in Components)
                {
                    component.PropertyChanged -= new PropertyChangedEventHandler(HandlePropertyChanged);
                    component.LinePropertyChanged -= new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                    component.NodePropertyChanged -= new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                    component.TrianglePropertyChanged -= new EventHandler<PropertyChangedEventArgs>(HandlePropertyChanged);
                }
            }
        }

        /// <summary> Property VersionNumber </summary>
        public int VersionNumber
        {
            // Example: a geometry never loaded from a row has versionNumber 0 and reports
            // 20140113.
            get { return versionNumber == 0 ? STORAGE_GEOMETRY_VERSION1 : versionNumber; }
            set { versionNumber = value; }
        }

        /// <summary> Property Flags </summary>
        public long Flags
        {
            get { return flags; }
            set { flags = value; }
        }

        /// <summary>
        /// Geometry will change on deletion from deleted to be true and vice versa.
        /// </summary>
        public bool Deleted
        {
            get { return deleted; }
            set
            {
                // Returns early on no change, so the flag bit and the notification happen only on
                // a real transition.
                if (deleted == value) return;

                deleted = value;
                if (deleted)
                {
                    // Setting goes through PBCfg.FlagsSet; clearing masks the bit out directly.
                    // Example: with Flags holding the Deleted bit plus others, undeleting removes
                    // only that bit.
                    Flags = PBCfg.FlagsSet(Flags, PBCfg.Flags.Deleted);
                }
                else
                {
                    Flags &= ~(long)PBCfg.Flags.Deleted;
                }
                NotifyPropertyChanged(nameof(Deleted));
            }
        }

        /// <summary> Get project Id</summary>
        public string ProjectId
        {
            get
            {
                // An unparented geometry reports an empty string, which ToDataRow then stores as
                // its project Id.
                if (Parent == null) return "";
                return Parent.Id;
            }
        }

        #endregion serialization and DB I/O

        #region Database

        /// <summary>Commit item to the SQLite database right now.
        /// This is a separate call so the caller can control instead of the object
        /// being maintained automatically.</summary>
        public bool CommitToDatabase(eCommitType commitType, string projectFilename)
        {
            bool rc = true;

            try
            {
                // One connection serves the geometry and all its children and is disposed on exit,
                // even after an exception.
                using (SQLiteConnection conn = DBH.NewSqliteConnection(projectFilename))
                {
                    conn.Open();

                    // The geometry row uses the caller's commit type; this object's own Modified
                    // and IsNew state is neither consulted nor cleared here.
                    rc = DatabaseWrapper.CommitRowToDatabase<CNetGeometry>(conn, Table.Geometries, this, commitType);
                    if (rc)
                    {
                        foreach (CNetComponent component in Components)
                        {
                            // Per component the type is Delete if flagged deleted, else Insert if
                            // new, else the caller's type; the component row is written only when
                            // it is new or modified.
                            eCommitType cp_commitType = commitType;
                            if (component.Modified || component.IsNew)
                            {
                                if (component.Deleted)
                                {
                                    cp_commitType = eCommitType.Delete;
                                }
                                else
                                {
                                    if (component.IsNew)
                                    {
                                        cp_commitType = eCommitType.Insert;
                                    }
                                }

                                rc = DatabaseWrapper.CommitRowToDatabase<CNetComponent>(conn, Table.Components, component, cp_commitType);
                                // State is cleared only when the component commit succeeded, so a
                                // failed write is retried on the next commit.
                                if (rc)
                                {
                                    component.IsNew = false;
                                    component.Modified = false;
                                }
                            }
                            // Child rows are written only for components that still exist. Nodes
                            // use the caller's commitType, while lines and triangles use the type
                            // chosen for the component.
                            if (rc && !component.Deleted)
                            {
                                // Empty child lists are skipped, leaving rc as it was after the
                                // component step.
                                if (component.Nodes.Count > 0)
                                {
                                    rc = DatabaseWrapper.CommitRowsToDatabase<CNetNode>(conn, Table.Nodes, component.Nodes, commitType);
                                }
                                // Any failed write stops the loop, so remaining components are not
                                // committed in this call and false is returned.
                                if (rc == false)
                                {
                                    Logger.Error("[Geometry]: CommitToDatabase - failed to commit component[" + component.Name + "].Node items");
                                    break;
                                }
                                foreach (CNetNode node in component.Nodes)
                                {
                                    // RaisePropertyChanged is switched off for the reset of IsNew
                                    // and Modified and back on after; lines and triangles below
                                    // are handled the same way.
                                    node.RaisePropertyChanged = false;
                                    node.IsNew = false;
                                    node.Modified = false;
                                    node.RaisePropertyChanged = true;
                                }
                                if (component.Lines.Count > 0)
                                {
                                    rc = DatabaseWrapper.CommitRowsToDatabase<CNetLine>(conn, Table.Lines, component.Lines, cp_commitType);
                                }
                                if (rc == false)
                                {
                                    Logger.Error("[Geometry]: CommitToDatabase - failed to commit component[" + component.Name + "].Line items");
                                    break;
                                }
                                foreach (CNetLine line in component.Lines)
                                {
                                    line.RaisePropertyChanged = false;
                                    line.IsNew = false;
                                    line.Modified = false;
                                    line.RaisePropertyChanged = true;
                                }

                                if (component.Triangles.Count > 0)
                                {
                                    rc = DatabaseWrapper.CommitRowsToDatabase<CNetTriangle>(conn, Table.Triangles, component.Triangles, cp_commitType);
                                }
                                if (rc == false)
                                {
                                    Logger.Error("[Geometry]: CommitToDatabase - failed to commit component[" + component.Name + "].Triangle items");
                                    break;
                                }
                                foreach (CNetTriangle tri in component.Triangles)
                                {
                                    tri.RaisePropertyChanged = false;
                                    tri.IsNew = false;
                                    tri.Modified = false;
                                    tri.RaisePropertyChanged = true;
                                }
                            }
                            else
                            {
                                // Reached for deleted components or after a failed component
                                // write; only the failure case logs and stops.
                                if (rc == false)
                                {
                                    Logger.Error("[Geometry]: CommitToDatabase - failed to commit component items");
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed geometry write skips every component, so all of them keep their
                        // new and modified state.
                        Logger.Error("[Geometry]: CommitToDatabase - failed to commit geometry item");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 552, "CommitToDatabase");
                rc = false;
            }
            // An exception makes the commit report failure.
            return rc;
        }

        /// <summary>
        /// Fills a row for DatabaseWrapper. On Insert a new Id is generated first, so an inserted
        /// geometry gets a different Id from the one Init gave it.
        /// </summary>
        public bool ToDataRow(DataRow dr, eCommitType commitType)
        {
            bool rc;
            try
            {
                if (commitType == eCommitType.Insert)
                {
                    this.Id = DBHelper.CreateNewId();
                }

                // The constant is written, not VersionNumber, so every saved row carries the
                // current storage version.
                DatabaseWrapper.SetDataRowFieldValue(dr, GeometriesColumns._VersionNumber.ToString(), STORAGE_GEOMETRY_VERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, GeometriesColumns._Id.ToString(), this.Id);
                DatabaseWrapper.SetDataRowFieldValue(dr, GeometriesColumns._ProjectId.ToString(), this.ProjectId);
                DatabaseWrapper.SetDataRowFieldValue(dr, GeometriesColumns._Name.ToString(), this.Name);
                DatabaseWrapper.SetDataRowFieldValue(dr, GeometriesColumns._CoordinateType.ToString(), this.CoordinateType);
                DatabaseWrapper.SetDataRowFieldValue(dr, GeometriesColumns._Flags.ToString(), this.Flags);

                // Always writes NameIds.Geometries, not the NameId property.
                DatabaseWrapper.SetDataRowFieldValue(dr, GeometriesColumns._NameId.ToString(), NameIds.Geometries);

                rc = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 578, "ToDataRow");
                rc = false;
            }
            return rc;
        }

        #endregion Database
    }
}
