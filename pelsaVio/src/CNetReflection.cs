/*
 * Lists the public instance properties of the type argument, leaving out any named
 * VirtualDatabaseName, in three parallel lists that Initialize fills. It also carries a settable
 * callback that takes an object, a value and a property type. The lists stay null until Initialize
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;


namespace pelsaVio
{
    [ComVisible(false)]
    public class CNetReflection<T>
    {
        public bool Initialize()
        {
            bool bRet = false;
            PropertyInfo[] cProperties = null;

            // Find related properties
            PropertyNames = new List<string>();
            PropertyTypes = new List<Type>();
            PropertyInfos = new List<PropertyInfo>();
            cProperties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            if (cProperties != null) {
                foreach (PropertyInfo cProperty in cProperties)  {
                    // The match is by exact, case-sensitive name; for instance, a property called
                    // virtualDatabaseName would still be kept.
                    if (cProperty.Name != "VirtualDatabaseName")
                    {
                        PropertyNames.Add(cProperty.Name);
                        PropertyTypes.Add(cProperty.PropertyType);
                        PropertyInfos.Add(cProperty);
                    }
                }
                bRet = true;
            }
            return bRet;
        }
        public List<PropertyInfo> PropertyInfos { get; private set; }
        public List<string> PropertyNames { get; private set; }
        public List<Type> PropertyTypes { get; private set; }

        [ComVisible(false)]
        public delegate bool OnReflection(T cObject, object oValue, Type PropertyType);
        public OnReflection DelegateReflection { get; set; }
    }
}
