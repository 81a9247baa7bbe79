/*
 * Gives business objects a shared base: each instance gets a generated unique id when it is
 * constructed, tracks a modified flag and a new flag, and can raise PropertyChanged notifications
 * that callers can switch off with RaisePropertyChanged. The Id, Modified and IsNew setters feed
 * into NotifyPropertyChanged, while setting Parent marks the object modified without notifying.
 * Two static reflection helpers find a public property by name and read its value; on failure they
 * log and return null or default. Cloning goes through CloneImpl, which makes a shallow copy and
 * then gives it a fresh identity.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using System.Reflection;

using System.Runtime.CompilerServices;

using zalteNia;

using ELSAVIO.Common.Logging;


namespace lorbeVio
{
    /// <summary> 
    /// This is the base business object class from which all other objects inherit. 
    /// </summary> 
    /// <remarks> 
    /// This class provides all of the core management services needed by all other objects 
    /// such as all tracking and validation operations. 
    /// </remarks> 
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("A68AA29E-CD54-490c-A6B9-5C99B4E40E42")]
    [ComVisible(true)]
    
    public abstract class CNetBusinessObjectBase : INetBusinessObjectBase, INotifyPropertyChanged
    {
        #region UniqueId
        private static string NewUniqueId
        {
            get
            {
                // Guid.ToString gives the form AAAAAAAA-BBBB-CCCC-DDDD-EEEEEEEEEEEE, which becomes
                // 0xAAAAAAAA-0xBBBB-0xCCCC-0xDDDD-0xEEEEEEEEEEEE. ToUpper runs before the prefixes
                // are added, so the 0x markers stay lowercase.
                return "0x" + Guid.NewGuid().ToString().ToUpper().Replace("-", "-0x");
            }
        }

        /// <summary>
        /// Every instance draws its own value here. MemberwiseClone copies this field, which is why
        /// CloneImpl assigns a new one.
        /// </summary>
        protected string _strUniqueId = NewUniqueId;
        #endregion

        protected string _strPrefix = "";

        internal bool _bModified = false;

        private INetBusinessObjectBase _Parent;

        private bool isNew;
        private string id;

        /// <summary> 
        /// Gets and sets the parent object. 
        /// </summary> 
        public INetBusinessObjectBase Parent
        {
            get
            {
                return this._Parent;
            }
            set
            {
                // This writes the backing field directly, so a new parent marks the object
                // modified without raising a Modified notification.
                _Parent = value;
                _bModified = true;
            }
        }

        /// <summary> 
        /// Gets and sets a flag indicating whether the object's data has been changed. 
        /// </summary> 
        public bool Modified
        {
            get
            {
                return this._bModified;
            }
            set
            {
                // The early return on an unchanged value means only a real transition raises the
                // Modified notification.
                if (this._bModified == value)
                {
                    return;
                }
                this._bModified = value;
                this.NotifyPropertyChanged("Modified");
            }
        }

        /// <summary> 
        /// Gets and sets a flag indicating whether the object is new. 
        /// </summary> 
        public bool IsNew
        {
            get
            {
                return isNew;
            }
            set
            {
                if (isNew == value)
                {
                    return;
                }
                isNew = value;
                // CallerMemberName supplies "IsNew" as the property name.
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Returns a unique id for this object.
        /// </summary>
        public string UniqueId
        {
            get
            {
                return this._strUniqueId;
            }
            set
            {
                _strUniqueId = value;
            }
        }
        /// <summary>
        /// Returns a database id for this object.
        /// </summary>
        public virtual string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                // Going through the Modified property means a change from unmodified raises a
                // Modified notification. Assigning the same id again still marks the object
                // modified.
                Modified = true;
            }
        }

        public string Prefix 
        {
            get { return _strPrefix; } 
            set { _strPrefix = value; } 
        }

        /// <summary>
        /// Event to indicate property value has changed   
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts true. When false, NotifyPropertyChanged raises nothing, but Modified and IsNew
        /// still change their values.
        /// </summary>
        private bool raisePropertyChanged = true;

        public bool RaisePropertyChanged
        {
            get { return raisePropertyChanged; }
            set { raisePropertyChanged = value; }
        }

        public CNetBusinessObjectBase()
        {
            this._strPrefix = "";
        }

        /// <summary>
        /// An exception thrown by a handler is logged and not rethrown, and handlers after it in
        /// the invocation list are not called.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string info = null)
        {
            try
            {
                if (RaisePropertyChanged)
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public static PropertyInfo IsObjectPropertyExists(object obj, string propertyName)
        {
            PropertyInfo res = null;
            try
            {
                if (obj == null) return res;
                if (string.IsNullOrEmpty(propertyName)) return res;
                var typeObj = obj.GetType();
                if (typeObj == null) return res;
                // GetProperty matches case-sensitively and only finds public members. A name that
                // matches more than one property throws AmbiguousMatchException, which is logged,
                // and null is returned.
                res = typeObj.GetProperty(propertyName);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return res;
        }
   
        public static T GetObjectPropertyValue<T>(PropertyInfo property, object obj)
        {
            T res = default(T);
            try
            {
               
                if (obj == null) return res;
                if (property == null) return res;
                // The cast unboxes exactly, so reading a boxed Int32 as long throws
                // InvalidCastException; that is logged and default(T) is returned.
                res = (T)property.GetValue(obj);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return res;
        }

        protected T CloneImpl<T>()
        {
            // MemberwiseClone is shallow: the copy shares reference fields such as Parent and the
            // PropertyChanged subscribers. If this object is not a T, the cast throws
            // InvalidCastException, and nothing here catches it.
            var cloned = (T)this.MemberwiseClone();
            (cloned as CNetBusinessObjectBase).IsNew = true;
            (cloned as CNetBusinessObjectBase).UniqueId = NewUniqueId;
            (cloned as CNetBusinessObjectBase).Id = string.Empty;
            // The copy is now new, has a fresh UniqueId and an empty Id, and is marked modified
            // through the Id setter. Because the subscribers are shared, these setters can notify
            // the original's listeners, with the clone as sender.
            return cloned;
        }

        public virtual T Clone<T>()
        {
            // This is virtual, so derived types can replace it; the base version returns
            // CloneImpl's result.
            return this.CloneImpl<T>();
        }
    }
}
