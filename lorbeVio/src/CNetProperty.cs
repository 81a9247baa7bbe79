/*
 * Pairs one reflected property with the object that owns it, so callers can read the property's
 * name and get or set its value on that object. CNetProject.Property returns these.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Dto=zalteNia;

namespace lorbeVio
{
    [Guid("14B76716-AD6F-4498-838C-8DB6E8F6A3D6")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CNetProperty:Dto.INetProperty
    {
        #region Private Variables

        private System.Reflection.PropertyInfo _PropInfo = null;
        private CNetBusinessObjectBase _BusinessObject = null;

        #endregion Private Variables

        #region Constructors

        public CNetProperty(System.Reflection.PropertyInfo PropInfo, CNetBusinessObjectBase BusinessObject)
        {
            Init();

            _PropInfo = PropInfo;
            _BusinessObject = BusinessObject;
        }

        #endregion Constructors
        #region Initialize
        private void Init()
        {
            _PropInfo = null;
            _BusinessObject = null;
        }
        #endregion Initialize
        #region Public Properties
        public string Name
        {
            get
            {
                if (_PropInfo == null) return "";
                return _PropInfo.Name;
            }

        }
        /// <summary>
        /// When either the property info or the owner is missing, the getter returns null and the
        /// setter does nothing. Otherwise reflection is called with an empty index array, which
        /// suits non-indexed properties. Exceptions such as setting a property that has no setter
        /// propagate to the caller.
        /// </summary>
        public object Value
        {
            get
            {
                object objResult = null;
                object[] objIndex = new object[0];


                if ((_PropInfo == null) || (_BusinessObject == null)) return (null);
                objResult = _PropInfo.GetValue(_BusinessObject, objIndex);
                return objResult;
            }

            set
            {
                object[] objIndex = new object[0];

                if ((_PropInfo == null) || (_BusinessObject == null)) return;
                object objValue = value;
                _PropInfo.SetValue(_BusinessObject, objValue, objIndex);
            }

        }
        #endregion INetProperty Properties
    }
}
