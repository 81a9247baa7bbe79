/*
 * Wraps a lorbeVio CNetComponent so it can be used through the COM-visible IComponent and
 * CComponent interfaces. The CNetComponent constructor reads each property from the source once
 * and stores it in the inherited members. The explicit IComponent members forward to those same
 * members. Nodes, lines, triangles and the parent are converted into the LibWorkspace types on
 * every read, through ObjectListWrapper and GeometryWrapper.
 */
using System;
using System.Runtime.InteropServices;
using LibWorkspace;
using lorbeVio;

namespace sylaZo
{
  [Guid("b0dba5d7-1e04-4fbe-b6a5-0a471959637a")]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class ComponentWrapper : CNetComponent, IComponent, CComponent
  {
    public ComponentWrapper()
    {
      throw new NotImplementedException();
  
    }

    public ComponentWrapper(LibWorkspace.CComponent cComponent)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// The Id and Modified values from the source are stored through DatabaseId and MODIFIED, which
    /// forward to the inherited Id and Modified.
    /// </summary>
    public ComponentWrapper(lorbeVio.CNetComponent netComponent, string dataBaseFileName = "")
    {
      ColorIndex = netComponent.ColorIndex;
      CoordinateType = netComponent.CoordinateType;
      Deleted = netComponent.Deleted;
      DisplayColor = netComponent.DisplayColor;
      DisplayCoordinateType = netComponent.DisplayCoordinateType;
      DrawSolid = netComponent.DrawSolid;
      Flags = netComponent.Flags;
      Hide = netComponent.Hide;
      Highlight = netComponent.Highlight;
      DatabaseId = netComponent.Id;
      IsNew = netComponent.IsNew;
      Lines = netComponent.Lines;
      MODIFIED = netComponent.Modified;
      Name = netComponent.Name;
      Nodes = netComponent.Nodes;
      Parent = netComponent.Parent;
      Prefix = netComponent.Prefix;
      RotationX = netComponent.RotationX;
      RotationY = netComponent.RotationY;
      RotationZ = netComponent.RotationZ;
      ShowLabel = netComponent.ShowLabel;
      Triangles = netComponent.Triangles;
      UniqueId = netComponent.UniqueId;
      VersionNumber = netComponent.VersionNumber;
      Visibility = netComponent.Visibility;
      X = netComponent.X;
      Y = netComponent.Y;
      Z = netComponent.Z;
    }

    /// <summary>
    /// Sets the whole position in one call, so XYZ(1, 2, 3) leaves X = 1, Y = 2 and Z = 3.
    /// </summary>
    public void XYZ(float X_, float Y_, float Z_)
    {
      X = X_;
      Y = Y_;
      Z = Z_; 
    }

    /// <summary>
    /// Sets the three rotation angles together, in the same way as XYZ.
    /// </summary>
    public void RotationXYZ(float RotationX_, float RotationY_, float RotationZ_)
    {
      RotationX = RotationX_;
      RotationY = RotationY_;
      RotationZ = RotationZ_;
    }

    public string Translate(int lID)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// The value is cast through dynamic, so a boxed COM value is converted to NetCoordType at run
    /// time; a value that cannot be converted throws at that point.
    /// </summary>
    object IComponent.CoordinateType { set => CoordinateType = (ELSAVIO.Common.Enums.NetCoordType)(dynamic)value; }

    /// <summary>
    /// A new ObjectListWrapper is built and the conversion runs again on every read of the
    /// property.
    /// </summary>
    CNodes IComponent.Nodes { get { ObjectListWrapper olw = new ObjectListWrapper(); return olw.ConvertList(Nodes); } }
    CLines IComponent.Lines { get { ObjectListWrapper olw = new ObjectListWrapper(); return olw.ConvertList(Lines); } }
    CTriangles IComponent.Triangles { get { ObjectListWrapper olw = new ObjectListWrapper(); return olw.ConvertList(Triangles); } }

    public string FullName { get { throw new NotImplementedException(); } }

    public string Clip(string bstrFormat)
    {
      throw new NotImplementedException();
    }

    public bool MODIFIED { get => Modified; set => Modified = value; }

    CGeometry IComponent.Parent
    {
      // Parent must hold a CNetGeometry here; any other type makes the cast throw
      // InvalidCastException.
      get => (CGeometry)new GeometryWrapper((CNetGeometry)Parent, "");
      // The incoming CGeometry is wrapped in a GeometryWrapper before it is stored in the
      // inherited Parent.
      set => Parent = new GeometryWrapper(value);
    }
    public string DatabaseId { get => Id; set => Id = value; }

    public CComponent Clone()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// These explicit members let IComponent callers read and write the inherited properties of the
    /// same name.
    /// </summary>
    string IComponent.Name { get => Name; set => Name = value; }
    bool IComponent.Visibility { get => Visibility; set => Visibility = value; }
    int IComponent.ColorIndex { get => ColorIndex; set => ColorIndex = value; }
    bool IComponent.Highlight { get => Highlight; set => Highlight = value; }
    bool IComponent.DrawSolid { get => DrawSolid; set => DrawSolid = value; }
    bool IComponent.ShowLabel { get => ShowLabel; set => ShowLabel = value; }
    float IComponent.X { get => X; set => X = value; }
    float IComponent.Y { get => Y; set => Y = value; }
    float IComponent.Z { get => Z; set => Z = value; }
    float IComponent.RotationX { get => RotationX; set => RotationX = value; }
    float IComponent.RotationY { get => RotationY; set => RotationY = value; }
    float IComponent.RotationZ { get => RotationZ; set => RotationZ = value; }
  }
}
