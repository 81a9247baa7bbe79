/*
 * Makes one mode usable both as the .NET CNetMode it derives from and through the COM IMode and
 * CMode interfaces. The CMode constructor copies the library mode's values and converts its four
 * coefficient collections into ParentedBindingLists with ObjectListWrapper. The CNetMode
 * constructor copies the .NET mode's values and builds new coefficient lists parented to the
 * source mode. On the COM side, Shape, Participation, OrigShape and OrigParticip call
 * ObjectListWrapper.ConvertList again on every read. Type and Method arrive untyped and are cast
 * to netModeType and netModeMethod. Clone and Copy both go through these constructors.
 */
using LibWorkspace;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using zalteNia;
using lorbeVio;
using System;
using System.Runtime.InteropServices;


namespace sylaZo
{
  [Guid("8e7effae-1986-4d07-a223-9642b35fa618")]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class ModeWrapper : CNetMode, IMode, CMode
  {
    /// <summary>
    /// Holds the Fields object once it has been created, so the COM object behind it is created
    /// only once.
    /// </summary>
    private dynamic fields;

    public ModeWrapper()
    {

    }

    /// <summary>
    /// Parent is assigned only after OriginParticipation and OriginShape have been converted. Those
    /// two conversions therefore use the Parent this object had before, while Participation and
    /// Shape are converted with cMode.Parent. Assigning Id sets DatabaseId as well, since
    /// DatabaseId is an alias for Id.
    /// </summary>
    public ModeWrapper(CMode cMode)
    {
      this.Damping = cMode.Damping;
      this.Description = cMode.Description;
      this.Frequency = cMode.Frequency;
      this.Id = cMode.DatabaseId;
      this.MeanPhaseDeviation = cMode.MeanPhaseDeviation;
      this.MeasTime = cMode.MeasTime;
      this.Method = cMode.Method;
      this.Mif = cMode.Mif;
      this.ModalAimag = cMode.ModalAImag;
      this.ModalAreal = cMode.ModalAReal;
      this.ModalPhaseCollinearity = cMode.ModalPhaseCollinearity;
      this.ModeOvercomplexityValue = cMode.ModeOvercomplexityValue;
      this.MODIFIED = cMode.MODIFIED;
      this.Name = cMode.Name;
      this.OriginParticipation = ConvertCModeCoeffsToCNetModeCoeffs(cMode.OrigParticip);
      this.OriginShape = ConvertCModeCoeffsToCNetModeCoeffs(cMode.OrigShape);
      this.OriginWorkspace = cMode.OriginWorkspace;
      this.Parent = cMode.Parent;
      this.Participation = ConvertCModeCoeffsToCNetModeCoeffs(cMode.Participation);
      this.Shape = ConvertCModeCoeffsToCNetModeCoeffs(cMode.Shape); ;
      this.SoftwareRevision = cMode.SoftwareRevision;
      this.Type = cMode.Type;
      this.WorkspaceId = cMode.WorkspaceId;
    }

    /// <summary>
    /// VirtualDatabaseName is set first and then handed on by Clone. WorkspaceId and WorkspaceName
    /// are copied only when the source has a Parent. Each new coefficient list takes netMode, not
    /// this wrapper, as its parent.
    /// </summary>
    public ModeWrapper(CNetMode netMode, string dataBaseFileName = "")
    {
      VirtualDatabaseName = dataBaseFileName;
      this.Damping = netMode.Damping;
      this.Description = netMode.Description;
      this.Flags = netMode.Flags;
      this.Frequency = netMode.Frequency;
      this.GroupName = netMode.GroupName;
      this.DatabaseId = netMode.Id;
      this.MeanPhaseDeviation = netMode.MeanPhaseDeviation;
      this.MeasTime = netMode.MeasTime;
      this.Method = netMode.Method;
      this.Mif = netMode.Mif;
      this.ModalAImag = netMode.ModalAimag;
      this.ModalAReal = netMode.ModalAreal;
      this.ModalPhaseCollinearity = netMode.ModalPhaseCollinearity;
      this.ModeOvercomplexityValue = netMode.ModeOvercomplexityValue;
      this.MODIFIED = netMode.Modified;
      this.Name = netMode.Name;
      this.NameId = netMode.NameId;
      this.OriginWorkspace = netMode.OriginWorkspace;
      this.Parent = netMode.Parent;
      this.SetProperties(netMode.GetProperties());
      this.SetNumber = netMode.SetNumber;
      this.SoftwareRevision = netMode.SoftwareRevision;
      this.Type = netMode.Type;
      this.VersionNumber = netMode.VersionNumber;
      if (netMode.Parent != null)
      {
        WorkspaceId = netMode.WorkspaceId;
        WorkspaceName = netMode.WorkspaceName;
      }
      this.Prefix = netMode.Prefix;
      this.UniqueId = netMode.UniqueId;

      this.Participation = new ParentedBindingList<CNetModeCoeff>(netMode, netMode.Participation);
      this.Shape = new ParentedBindingList<CNetModeCoeff>(netMode, netMode.Shape);
      this.OriginParticipation = new ParentedBindingList<CNetModeCoeff>(netMode, netMode.OriginParticipation);
      this.OriginShape = new ParentedBindingList<CNetModeCoeff>(netMode, netMode.OriginShape);
    }

    /// <summary>
    /// Turns a numeric id into text by looking it up in the netModeType enum through EnumTranslate.
    /// </summary>
    public string Translate(int lID)
    {
      return EnumTranslate.Translate(lID, typeof(netModeType));
    }

    /// <summary>
    /// Wraps a base clone: a copy of this mode with its own Id and its own coefficient copies.
    /// </summary>
    public CMode Clone()
    {
      // Passes VirtualDatabaseName on so the clone keeps the same database name.
      return new ModeWrapper(base.Clone(), VirtualDatabaseName);
    }

    public int AddShape(CModeCoeff pShape)
    {
      throw new NotImplementedException();
    }

    public bool SaveToSharedMemory(string sharedMemoryName)
    {
      throw new NotImplementedException();
    }

    public bool LoadFromSharedMemory(string sharedMemoryName)
    {
      throw new NotImplementedException();
    }

    public bool CloseSharedMemory(string sharedMemoryName)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Converts the library mode into a ModeWrapper through the CMode constructor, coefficient
    /// lists included, and then lets the base Copy take its values from that .NET object.
    /// </summary>
    public void Copy(CMode pObject)
    {
      var temp = new ModeWrapper(pObject);
      base.Copy(temp);
    }


    public int PropertiesCount
    {
      get
      {
        throw new NotImplementedException();
      }
      set
      {
        throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Looks the property up by position in the base property set and returns only its name.
    /// </summary>
    public string get_PropertyName(int lIndex)
    {
      return base.Property(lIndex).Name;
    }

    /// <summary>
    /// The converted list is parented to this wrapper's current Parent, so its result depends on
    /// whether Parent has already been set.
    /// </summary>
    ParentedBindingList<CNetModeCoeff> ConvertCModeCoeffsToCNetModeCoeffs(CModeCoeffs modeCoeffs)
    {
      var objectListWrapper = new ObjectListWrapper();
      return objectListWrapper.ConvertList(modeCoeffs, Parent);
    }

    /// <summary>
    /// ModalAReal and ModalAImag are the library's spellings of the base ModalAreal and ModalAimag,
    /// and both names share one stored value.
    /// </summary>
    public float ModalAReal
    {
      get
      {
        return base.ModalAreal;
      }
      set
      {
        base.ModalAreal = value;
      }
    }

    public float ModalAImag
    {
      get
      {
        return base.ModalAimag;
      }
      set
      {
        base.ModalAimag = value;
      }
    }

    /// <summary>
    /// This write-only property hides the base Type and casts the dynamic value to netModeType.
    /// Reads go to base.Type through IMode.Type.
    /// </summary>
    public new dynamic Type
    {
      set
      {
        base.Type = (netModeType)value;
      }
    }

    public new dynamic Method
    {
      set
      {
        base.Method = (netModeMethod)value;
      }
    }

    /// <summary>
    /// The setter goes through the dynamic Type setter, so COM writes get the same netModeType
    /// cast.
    /// </summary>
    object IMode.Type
    {
      get { return base.Type; }
      set { Type = value; }
    }

    object IMode.Method
    {
      get { return base.Method; }
      set { Method = value; }
    }

    /// <summary>
    /// Calls ConvertList afresh on every read instead of keeping a CModeCoeffs of its own.
    /// </summary>
    CModeCoeffs IMode.Shape
    {
      get
      {
        var objectListWrapper = new ObjectListWrapper();
        return objectListWrapper.ConvertList(base.Shape);
      }
    }

    CModeCoeffs IMode.Participation
    {
      get
      {
        var objectListWrapper = new ObjectListWrapper();
        return objectListWrapper.ConvertList(base.Participation);
      }
    }

    public bool MODIFIED
    {
      get
      {
        return base.Modified;
      }
      set
      {
        base.Modified = value;
      }
    }

    /// <summary>
    /// Finds the property by name, treats it as a CNetProperty and returns its Value as text.
    /// </summary>
    public string get_Property(string bstrName)
    {
      return ((CNetProperty)base.Property(bstrName)).Value.ToString();
    }

    /// <summary>
    /// The getter logs any exception thrown by the base Parent and returns null instead of passing
    /// the exception on.
    /// </summary>
    public new dynamic Parent
    {
      set
      {
        base.Parent = value;
      }

      get
      {
        try
        {
          return base.Parent;
        }
        catch (Exception exception)
        {
          Logger.Error(exception);
        }
        return null;
      }
    }

    /// <summary>
    /// Created through the mm_office.mode ProgID, which throws if that ProgID is not registered.
    /// </summary>
    public CFields Fields
    {
      // Setting the property replaces the cached object. Setting it to null makes the next read
      // create a new one.
      get
      {
        if (fields == null)
        {
          fields = ((dynamic)Microsoft.VisualBasic.Interaction.CreateObject("mm_office.mode")).Fields;
        }
        
        return fields;
      }
      set
      {
        fields = value;
      }
    }

    CModeCoeffs IMode.OrigShape
    {
      get
      {
        var objectListWrapper = new ObjectListWrapper();
        return objectListWrapper.ConvertList(base.OriginShape);
      }
    }

    CModeCoeffs IMode.OrigParticip
    {
      get
      {
        var objectListWrapper = new ObjectListWrapper();
        return objectListWrapper.ConvertList(base.OriginParticipation);
      }
    }

    /// <summary>
    /// DatabaseId and Id are one value, so assigning either one changes both.
    /// </summary>
    public string DatabaseId
    {
      get => this.Id;
      set => this.Id = value;
    }

    public string VirtualDatabaseName { get; set; }


    /// <summary>
    /// The explicit IMode members from here on read and write the same base properties as the .NET
    /// side, so COM and .NET callers see one value.
    /// </summary>
    string IMode.Name
    {
      get
      {
        return base.Name;
      }

      set
      {
        base.Name = value;
      }
    }

    string IMode.Description
    {
      get
      {
        return base.Description;
      }

      set
      {
        base.Description = value;
      }
    }

    float IMode.Frequency
    {
      get
      {
        return base.Frequency;
      }

      set
      {
        base.Frequency = value;
      }
    }

    float IMode.Damping
    {
      get
      {
        return base.Damping;
      }

      set
      {
        base.Damping = value;
      }
    }

    string IMode.Clip(string bstrFormat)
    {
      return base.Clip(bstrFormat);
    }

    float IMode.ModalPhaseCollinearity
    {
      get
      {
        return base.ModalPhaseCollinearity;
      }

      set
      {
        base.ModalPhaseCollinearity = value;
      }
    }

    float IMode.MeanPhaseDeviation
    {
      get
      {
        return base.MeanPhaseDeviation;
      }

      set
      {
        base.MeanPhaseDeviation = value;
      }
    }

    float IMode.ModeOvercomplexityValue
    {
      get
      {
        return base.ModeOvercomplexityValue;
      }

      set
      {
        base.ModeOvercomplexityValue = value;
      }
    }

    float IMode.Mif
    {
      get
      {
        return base.Mif;
      }

      set
      {
        base.Mif = value;
      }
    }

    string IMode.WorkspaceId
    {
      get
      {
        return base.WorkspaceId;
      }

      set
      {
        base.WorkspaceId = value;
      }
    }

    string IMode.SoftwareRevision
    {
      get
      {
        return base.SoftwareRevision;
      }

      set
      {
        base.SoftwareRevision = value;
      }
    }

    DateTime IMode.MeasTime
    {
      get
      {
        return base.MeasTime;
      }

      set
      {
        base.MeasTime = value;
      }
    }

    string IMode.OriginWorkspace
    {
      get
      {
        return base.OriginWorkspace;
      }

      set
      {
        base.OriginWorkspace = value;
      }
    }

    int IMode.SetNumber
    {
      get
      {
        return base.SetNumber;
      }

      set
      {
        base.SetNumber = value;
      }
    }
  }
}
