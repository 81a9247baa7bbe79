/*
 * Holds one late-bound COM object, created from an x86 COM library under a fixed component id, and
 * lets callers invoke its members through reflection. Create releases any object already held,
 * asks CNetComFunctions for a new one and caches its runtime type. Release hands the object back
 * and clears both fields, and the finalizer calls it too. InvokeMember and IsValid only work after
 * a successful Create.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ELSAVIO.Common
{
    /// <summary>
    /// AutoDual exposes the public members to COM clients through both dispatch and vtable
    /// interfaces.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("CF95331B-51CB-4f26-9CFE-676110B55B4E")]
    [ComVisible(true)]
    public class CUnManagedBstrWrapper : IUnManagedBstrWrapper
    {
        private dynamic _bstrWrapper;
        private const string _CompId = "mm_office.bstrwrapper";
        private Type _bstrWrapperType;

        public CUnManagedBstrWrapper()
        {
            _bstrWrapper = null;
            _bstrWrapperType = null;
        }
        ~CUnManagedBstrWrapper()
        {
            Release();
        }

        public bool IsValid
        {
            get
            {
                // Create sets both fields and Release clears both, so they are normally both set
                // or both null.
                if (_bstrWrapper != null && _bstrWrapperType != null)
                {
                    return true;
                }
                return false;
            }
        }

        public object dispatch
        {
            get { return _bstrWrapper; }
        }

        public bool Create()
        {
            bool flag = false;
            // Releasing first means a second Create does not leave the earlier object held.
            Release();
            int errorCode;
            _bstrWrapper = CNetComFunctions.CreateX86ComLibrary(_CompId, out errorCode);
            if (!(_bstrWrapper == null))
            {
                // Late-bound calls need the object's type; if it cannot be had Create throws rather
                // than returning false.
                this._bstrWrapperType = _bstrWrapper.GetType();
                if (_bstrWrapperType == null)
                {
                    throw new System.Runtime.InteropServices.InvalidComObjectException(_CompId + ": type can not be validated");
                }
                flag = true;
            }
            if (!flag)
            {
                // On failure this clears the state, so IsValid stays false.
                Release();
            }
            return flag;
        }
        public bool Release()
        {
            if (_bstrWrapper != null)
            {
                CNetComFunctions.ReleaseX86ComLibrary(_bstrWrapper);
            }
            _bstrWrapper = null;
            _bstrWrapperType = null;
            return true;
        }
        public object InvokeMember(string name, System.Reflection.BindingFlags invokeAttr, System.Reflection.Binder binder, object[] args)
        {
            // Without a created object this returns null, the same value a member returning
            // nothing would give.
            if (!IsValid )
            {
                return null;
            }
            // The held object is passed as the target, so the call goes to the COM object through
            // late binding.
            return _bstrWrapperType.InvokeMember(name, invokeAttr, binder, _bstrWrapper, args);
        }

    }
}
