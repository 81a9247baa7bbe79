/*
 * Makes one mode coefficient usable both as the .NET CNetModeCoeff it derives from and through the
 * COM IModeCoeff and CModeCoeff interfaces. The constructors fill the base properties from either
 * a library CModeCoeff or a CNetModeCoeff. The interface members then read and write those same
 * base properties, so a value set through either side is seen by both. Direction is cast to
 * netDirection, and Parent is wrapped in a ModeWrapper. The coefficient is stored as Real and
 * Imag, and SetAmplitudePhase, Amplitude and Phase convert between that form and amplitude with
 * phase in degrees.
 */
using System;
using System.Runtime.InteropServices;
using LibWorkspace;
using ELSAVIO.Common.Enums;
using lorbeVio;

namespace sylaZo
{
  [Guid("7d4cd86a-4da1-4908-a6c5-9b3cb011fe9d")]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class ModeCoeffWrapper : CNetModeCoeff, IModeCoeff, CModeCoeff
  {
    public ModeCoeffWrapper()
    {
      throw new NotImplementedException();
    }
    /// <summary>
    /// Id is taken from DatabaseId because the COM object's identity is its database id; Imag is
    /// copied from the library's Imaginary value.
    /// </summary>
    public ModeCoeffWrapper(LibWorkspace.CModeCoeff cModeCoeff)
    {
      this.Component = cModeCoeff.Component;
      this.DatabaseId = cModeCoeff.DatabaseId;
      this.Direction = cModeCoeff.Direction;
      this.Id = cModeCoeff.DatabaseId;
      this.ModeId = cModeCoeff.ModeId;
      this.Node = cModeCoeff.Node;
      this.Real = cModeCoeff.Real;
      this.Imag = cModeCoeff.Imaginary;
    }

    /// <summary>
    /// Copies every shown CNetModeCoeff property one by one, including IsNew, Parent and UniqueId,
    /// so the wrapper starts in the same state as the source.
    /// </summary>
    public ModeCoeffWrapper(CNetModeCoeff netModeCoeff, string dataBaseFileName = "")
    {
      this.Component = netModeCoeff.Component;
      this.DatabaseId = netModeCoeff.DatabaseId;
      this.Direction = netModeCoeff.Direction;
      this.Id = netModeCoeff.Id;
      this.Imag = netModeCoeff.Imag;
      this.IsNew = netModeCoeff.IsNew;
      this.ModeId = netModeCoeff.ModeId;
      this.MODIFIED = netModeCoeff.Modified;
      this.Node = netModeCoeff.Node;
      this.Parent = netModeCoeff.Parent;
      this.Prefix = netModeCoeff.Prefix;
      this.Real = netModeCoeff.Real;
      this.UniqueId = netModeCoeff.UniqueId;
      this.Value = netModeCoeff.Value;
      this.VersionNumber = netModeCoeff.VersionNumber;
    }
    /// <summary>
    /// Direction comes in as object, and the unboxing cast throws InvalidCastException if it does
    /// not hold a value that unboxes to netDirection.
    /// </summary>
    public void Location(string Component, string Node, object Direction)
    {
      this.Component = Component;
      this.Node = Node;
      this.Direction = (netDirection)Direction;
    }

    /// <summary>
    /// Phase is in degrees and is turned into radians as π·Phase/180. For example, Amplitude 2 and
    /// Phase 90 give ndeg = π/2, so Real ≈ 0 and Imag = 2. Cos and Sin are narrowed to float before
    /// the multiply.
    /// </summary>
    public void SetAmplitudePhase(float Amplitude, float Phase)
    {
      double donppi = 180;
      double ppi = Math.PI;
      double ndeg = ppi * Phase / donppi;

      this.Real = Amplitude * (Single)Math.Cos(ndeg);
      this.Imag = Amplitude * (Single)Math.Sin(ndeg);
    }
    /// <summary>
    /// Takes the magnitude sqrt(Real² + Imag²) in double and narrows it to float; Real 3 and Imag 4
    /// give 5.
    /// </summary>
    public float Amplitude()
    {
      double dblTemp = Math.Sqrt(Math.Pow(Real, 2.0) + Math.Pow(Imag, 2.0));
      return Convert.ToSingle(dblTemp);
    }
    /// <summary>
    /// Atan2 returns radians in [-π, π], which become degrees in [-180, 180]; the two checks fold
    /// anything outside that range back into it. For example, Real -1 and Imag 0 give 180, and Real
    /// 0 and Imag -2 give -90.
    /// </summary>
    public float Phase()
    {
      double dblTemp = Math.Atan2(Imag, Real);
      double donppi = 180;
      double ppi = Math.PI;
      double deg = donppi * dblTemp / ppi;
      if (deg > +180)
        deg -= 360;
      if (deg < -180)
        deg += 360;
      return Convert.ToSingle(deg);
    }
    public string Translate(int lID)
    {
      throw new NotImplementedException();
    }

    LibWorkspace.CModeCoeff IModeCoeff.Clone()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Direction is exposed as dynamic for COM callers, and the setter casts whatever it is given
    /// to netDirection.
    /// </summary>
    dynamic IModeCoeff.Direction
    {
      get
      {
        return base.Direction;
      }
      set
      {
        base.Direction = (netDirection)value;
      }
    }

    /// <summary>
    /// Imaginary is the library's name for the same value the base class stores as Imag.
    /// </summary>
    public float Imaginary
    {
      get
      {
        return base.Imag;
      }
      set
      {
        base.Imag = value;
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
    /// The getter wraps the base Parent in a new ModeWrapper on every read, so two reads return
    /// different objects. The setter builds a ModeWrapper from the library mode through its CMode
    /// constructor.
    /// </summary>
    LibWorkspace.CMode IModeCoeff.Parent
    {
      get
      {
        return (LibWorkspace.CMode)new ModeWrapper((CNetMode)base.Parent);
      }
      set
      {
        base.Parent = new ModeWrapper(value);
      }
    }

    public string Property(string value)
    {
      throw new NotImplementedException();
    }

    string IModeCoeff.Component
    {
      get
      {
        return base.Component;
      }
      set
      {
        base.Component = value;
      }
    }

    string IModeCoeff.Node
    {
      get
      {
        return base.Node;
      }
      set
      {
        base.Node = value;
      }
    }

    float IModeCoeff.Real
    {
      get
      {
        return base.Real;
      }
      set
      {
        base.Real = value;
      }
    }

    string IModeCoeff.Clip(string bstrFormat)
    {
      return base.Clip(bstrFormat);
    }

    string IModeCoeff.DatabaseId
    {
      get
      {
        return base.DatabaseId;
      }
      set
      {
        base.DatabaseId = value;
      }
    }

    string IModeCoeff.ModeId
    {
      get
      {
        return base.ModeId;
      }
      set
      {
        base.ModeId = value;
      }
    }
  }
}
