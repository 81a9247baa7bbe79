/*
 * Adapts a net geometry object for late-bound COM clients through IGeometry and CGeometry. Either
 * constructor copies the source's values onto the inherited members. The CGeometry constructor
 * also converts the source's components with ObjectListWrapper. Fields is built on first read from
 * a COM object created by ProgID and then cached. DatabaseId and MODIFIED are aliases of Id and
 * Modified, so both naming styles read and write the same state.
 */
using LibWorkspace;
using zalteNia;
using lorbeVio;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System;
using System.Runtime.InteropServices;

namespace sylaZo
{
    /// <summary>
    /// Geometry Wrapper Class
    /// </summary>
    [Guid("93ec3771-b1bc-4186-b2f9-6909a2ee0e7b")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class GeometryWrapper : CNetGeometry, IGeometry, CGeometry
    {
        /// <summary>
        /// Cache behind Fields, typed dynamic because it comes from a late-bound COM object; null
        /// until the first get or set.
        /// </summary>
        private dynamic fields;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeometryWrapper" /> class.
        /// </summary>
        /// <param name="netGeometry">The net geometry.</param>
        public GeometryWrapper(CNetGeometry netGeometry, string dataBaseFileName = "")
        {
            // Copies each value from netGeometry onto the inherited members rather than holding
            // netGeometry itself.
            Components = netGeometry.Components;
            CoordinateType =  netGeometry.CoordinateType;
            // The DatabaseId setter writes Id, so this line and the Id line below store the same
            // value.
            DatabaseId =  netGeometry.Id;
            Deleted =  netGeometry.Deleted;
            Flags =  netGeometry.Flags;
            Id =  netGeometry.Id;
            IsNew =  netGeometry.IsNew;
            MODIFIED =  netGeometry.Modified;
            Name =  netGeometry.Name;
            NameId =  netGeometry.NameId;
            OverallModified =  netGeometry.OverallModified;
            Parent =  netGeometry.Parent;
            Prefix =  netGeometry.Prefix;
            UniqueId =  netGeometry.UniqueId;
            VersionNumber =  netGeometry.VersionNumber;
            // Empty when the caller gives no database file name.
            VirtualDatabaseName = dataBaseFileName;
        }

        public GeometryWrapper(CGeometry cGeometry)
        {
            Name = cGeometry.Name;
            Id = cGeometry.DatabaseId;
            MODIFIED = cGeometry.MODIFIED;
            VirtualDatabaseName = cGeometry.VirtualDatabaseName;
            // ObjectListWrapper converts the CGeometry component list, with this wrapper passed as
            // the second argument.
            Components = new ObjectListWrapper().ConvertList(cGeometry.Components, this);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public CGeometry Clone()
        {
            return new CGeometry();
        }

        #endregion Constructors

        #region IGeometry Implementation

        #region Properties

        /// <inheritdoc />
        public new CFields Fields
        {
            get
            {
                // Only the first read, or a read after Fields was set to null, creates the COM
                // object; later reads return the cached value.
                if (fields == null)
                {
                    // Created by its ProgID, which throws when the component is not registered.
                    fields = ((dynamic)Microsoft.VisualBasic.Interaction.CreateObject("mm_office.Geometry")).Fields;
                }

                return fields;
            }

            set { fields = value; }
        }

        /// <inheritdoc />
        public new string DatabaseId
        {
            // Reading or writing DatabaseId acts on Id directly, so the two never differ.
            get { return Id; }
            set { Id = value; }
        }

        /// <summary>
        /// Gets or sets the name of the virtual database.
        /// </summary>
        public string VirtualDatabaseName { get; set; }

        #endregion Properties

        #endregion  IGeometry Implementation

        #region Not Implemented

        #region Properties

        object IGeometry.CoordinateType
        {
            // Unboxing throws InvalidCastException unless the value is a NetCoordType or its
            // underlying integer type.
            set { base.CoordinateType = (NetCoordType) value; }
        }

        CComponents IGeometry.Components
        {
            get
            {
                // Each read through IGeometry builds a new converted list from the inherited
                // Components.
                var wrapList = new ObjectListWrapper();
                return wrapList.ConvertList(Components);
            }
        }

        public bool MODIFIED
        {
            // The uppercase name forwards to the inherited Modified flag.
            get { return Modified; }
            set { Modified = value; }
        }


        string IGeometry.ProjectId
        {
            get { return ProjectId; }
            set { }
        }

        #endregion Properties

        #region Properties
        public new object Parent
        {
            get
            {
                // Any exception from the inherited getter is logged and turned into a null result,
                // so COM callers see null instead of an error.
                try
                {
                    return base.Parent;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, 70, "Parent");
                    return null;
                }
            }
            // A value that is not an INetBusinessObjectBase throws InvalidCastException here; null
            // is stored as is.
            set { base.Parent = (INetBusinessObjectBase) value; }
        }


        string IGeometry.Name
        {
            // The explicit IGeometry member forwards to the public Name, so both views share one
            // value.
            get { return Name; }
            set { Name = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the specified object.
        /// </summary>
        /// <param name="pObject">The object.</param>
        /// <returns>Copy success.</returns>
        public bool Copy(CNetGeometry pObject)
        {
            return true;
        }

        #endregion Methods

        #endregion Not Implemented
    }

}
