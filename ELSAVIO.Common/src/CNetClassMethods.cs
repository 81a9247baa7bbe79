using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Looks into add-in assemblies.
    /// </summary>
    public static class CNetClassMethods
    {
        /// <summary>
        /// The public classes of the assembly at assemblyPath that derive from or implement one of
        /// the given types, or null when the assembly cannot be loaded.
        /// </summary>
        public static List<Type> GetSubclassesOfAssembly(string assemblyPath, List<Type> baseTypes)
        {
            try
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(assemblyPath).GetExportedTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                return types.Where(t => t.IsClass && !t.IsAbstract && baseTypes.Any(b => b != t && b.IsAssignableFrom(t))).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
    }
}
