/*
 * Gives COM callers a collection of mode coefficients whose items all live in the CNetModeCoeffs
 * list. Add, Remove, RemoveAll, Count and the indexer each act directly on that list. Index
 * arguments arrive as object and are turned into list positions with Convert.ToInt32.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LibWorkspace;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using zalteNia;
using lorbeVio;

namespace sylaZo
{
  /// <summary>
  /// COM-visible collection of mode coefficients, backed by a ParentedBindingList of CNetModeCoeff; the list,
  /// not the COM base, holds the items.
  /// </summary>
  [Guid("07232a17-beb9-4970-bd97-3b2d4f500a7e")]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class ModeCoeffsWrapper : LibWorkspace.CModeCoeffs
  {
    /// <summary>
    /// Starts as an empty list with a null parent and is used as-is unless the list constructor or
    /// the CNetModeCoeffs setter replaces it.
    /// </summary>
    ParentedBindingList<CNetModeCoeff> cNetModeCoeffs = new ParentedBindingList<CNetModeCoeff>(null);
    public ModeCoeffsWrapper()
    {

    }

    public ModeCoeffsWrapper(LibWorkspace.CModeCoeffs cModeCoeffs)
    {

    }

    /// <summary>
    /// Keeps a reference to the caller's list rather than filling a new one, so items added or
    /// removed here also show up in the caller's list.
    /// </summary>
    public ModeCoeffsWrapper(ParentedBindingList<CNetModeCoeff> netModeCoeffs)
    {
      CNetModeCoeffs = netModeCoeffs;
    }

    public void Add(CNetModeCoeff item)
    {
      this.CNetModeCoeffs.Add(item);
    }
    /// <summary>
    /// A numeric value or numeric string is converted to a position. A null Index becomes 0 through
    /// Convert.ToInt32, so the first item is removed.
    /// </summary>
    public void Remove(object Index)
    {
      this.CNetModeCoeffs.RemoveAt(Convert.ToInt32(Index));
    }
    public void RemoveAll()
    {
      this.CNetModeCoeffs.Clear();
    }

    public LibWorkspace.ICollection Clone()
    {
      throw new NotImplementedException();
    }

    public void MassiveAdd(int lCount)
    {
      throw new NotImplementedException();
    }

    public int Count
    {
      get
      {
        return CNetModeCoeffs.Count;
      }
    }

    public string Tag
    {
      get
      {throw new NotImplementedException();
      }
      set
      {throw new NotImplementedException();
      }
    }

    public bool Fragmentation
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

    public string Database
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

    public LibWorkspace.mmDatabaseActivity DatabaseActivity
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

    public string DatabaseTable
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
    /// Replacing the list swaps out everything this collection exposes, because every shown member
    /// reads through this property.
    /// </summary>
    public ParentedBindingList<CNetModeCoeff> CNetModeCoeffs
    {
      get
      {
        return cNetModeCoeffs;
      }

      set
      {
        cNetModeCoeffs = value;
      }
    }

    public int Add(object Item, ref object Key, ref object Before, ref object After)
    {
      throw new NotImplementedException();
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Uses the same Convert.ToInt32 conversion as Remove, so a null Index reads position 0.
    /// </summary>
    public object this[object Index]
    {
      get
      {
        return CNetModeCoeffs[Convert.ToInt32(Index)];
      }
    }

    
  }
}
