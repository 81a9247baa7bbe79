/*
 * Registers a 32-bit in-process COM class, found by its ProgID, to run in the system DLL
 * surrogate, and removes that registration again. Activate resolves the ProgID to a CLSID and
 * requires that CLSID in the 32-bit registry view. It then writes the AppID value under the class,
 * the matching AppID key and an empty DllSurrogate value, first through the class root and then
 * under the local machine classes. DeActivate resolves and checks the same way, then removes the
 * AppID key and the machine-level DllSurrogate value. The Find methods read the same registrations
 * to report where a class's server lives.
 */
using ELSAVIO.Common.Logging;
using System;
using System.Linq;
using Microsoft.Win32;

namespace ELSAVIO.Common { 
    /// <summary>
    /// All members are static and share no state; each call opens and disposes its own registry
    /// keys, so the methods can be called in any order and from any caller.
    /// </summary>
    public static class CNet64BitComActivator
    {
        #region Public Static Functions 

        /// <summary>
        /// Returns true only when all four write steps succeed; a step that returns false ends the
        /// method with false and leaves the writes of earlier steps in place. An unknown ProgID or
        /// a CLSID absent from the 32-bit view raises InvalidOperationException, which is logged
        /// and rethrown, as is any registry error such as a denied write.
        /// </summary>
        public static Boolean
        Activate (
            String strProgID
            )
        {
            Boolean bRetVal = false;
            String strGuid  = "";

            // Checked before the try, so this ArgumentException reaches the caller without being
            // logged.
            if (String.IsNullOrEmpty(strProgID))
            {
                throw new ArgumentException("strProgID can not be empty");
            }

            // The order matters: the AppID value written under the class names the AppID key
            // created next, and that key must already exist for the machine-level step, which only
            // opens it and never creates it.
            try 
            {

                //1) find the guid of the progid
                strGuid = FindGuidFromProgID(strProgID);
                if ( String.IsNullOrEmpty(strGuid))
                {
                    throw new InvalidOperationException("Guid for ProgID<" + strProgID + "> not found!");
                }

                //2) check if this guid exists in Wow6432Node
                if ( false == IsGuidExistsInWow6432Node(strGuid))
                {
                    throw new InvalidOperationException("No 32Bit Guid for ProgID<" + strProgID + ">!");
                }

                // 3) add AppID value
                if (false == AddAppIDValue(strGuid)) { return bRetVal; }

                // 4) add AppID KEY
                if (false == AddAppIDKey(strGuid)) { return bRetVal; }

                // 5) add DLLSurrogate Value
                if (false == AddDllSurrogateValue(strGuid)) { return bRetVal; }

                // 6) add localmachine appid
                if (false == AddLocalMachineAppID(strGuid)) { return bRetVal; }

                bRetVal = true;
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("CNet64BitComActivator::Activate({0})",strProgID), ex);
                // A bare throw keeps the original stack trace, so callers see the lookup or
                // registry exception itself rather than a wrapper.
                throw;
            }
            // Reached with false only through a write step that failed without throwing.
            return bRetVal;
        }

        /// <summary>
        /// Mirrors Activate's lookup and checks, then removes the AppID key tree and the
        /// machine-level DllSurrogate value. Both removal steps treat entries that are already gone
        /// as success, so a second call, or a call without a prior Activate, still returns true
        /// once the CLSID checks pass.
        /// </summary>
        public static Boolean
        DeActivate(
            String strProgID
            )
        {
            Boolean bRetVal = false;
            String strGuid = "";

            if (String.IsNullOrEmpty(strProgID))
            {
                throw new ArgumentException("strProgID can not be empty");
            }

            try
            {
                //1) find the guid of the progid
                strGuid = FindGuidFromProgID(strProgID);
                if (String.IsNullOrEmpty(strGuid))
                {
                    throw new InvalidOperationException("Guid for ProgID<" + strProgID + "> not found!");
                }

                //2) check if this guid exists in Wow6432Node
                if (false == IsGuidExistsInWow6432Node(strGuid))
                {
                    throw new InvalidOperationException("No 32Bit Guid for ProgID<" + strProgID + ">!");
                }

                //3) delete AppID KEY
                if (false == DeleteAppIDKey(strGuid)) { return bRetVal; }

                //4) delete AppID from local machine
                if (false == DeleteLocalMachineAppID(strGuid)) { return bRetVal; }

                bRetVal = true;
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("CNet64BitComActivator::DeActivate({0})", strProgID), ex);
                throw;
            }
            return bRetVal;
        }

        /// <summary>
        /// Reads the default value of &lt;ProgID&gt;\CLSID through Registry.ClassesRoot, that is,
        /// in the registry view of the running process, not the forced 32-bit view the other
        /// lookups use. Returns an empty string when the ProgID or its CLSID subkey is missing, and
        /// null when the subkey exists without a default value; callers test both cases with
        /// IsNullOrEmpty or IsNullOrWhiteSpace.
        /// </summary>
        public static String
        FindGuidFromProgID(
            String strProgID
            )
        {
            //1) search for the guid of the given strprogid

            if (String.IsNullOrEmpty(strProgID))
            {
                throw new ArgumentException("strProgID");
            }
            String strGuid = String.Empty;
            String strPathGuid = String.Format("{0}\\CLSID", strProgID);

            using (RegistryKey rkGuid = Registry.ClassesRoot.OpenSubKey(strPathGuid, false ))
            {
                if( rkGuid != null)
                {
                    // GetValue("") reads the key's unnamed default value; the cast throws
                    // InvalidCastException if that value is stored as something other than a
                    // string.
                    strGuid = (String)rkGuid.GetValue("");
                }
            }
            return strGuid;
        }

        /// <summary>
        /// Returns the default value of LocalServer32 under the CLSID in the 32-bit class view,
        /// normally the server executable's command line, or an empty string when the key is
        /// missing; unlike the two InprocServer32 lookups, its not-found result is "" rather than
        /// null.
        /// </summary>
        public static String
        FindLocalServer32(
            String strGuid
            )
        {
            //1) check if the guid has a LocalServer32 key
            //2) if yes -> check if the guid exists in Wow6432Node
            //3) return value of localserver32 or an empty string if not exist

            String strPath  = "";
            String strValue = "";
            if ( String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }

            strPath = String.Format("CLSID\\{0}\\LocalServer32", strGuid);

            // OpenBaseKey with RegistryView.Registry32 gives the 32-bit view even from a 64-bit
            // process, which on a 64-bit OS is the Wow6432Node branch.
            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if(rk32 != null)
                {
                    using (RegistryKey rkInproc = rk32.OpenSubKey(strPath, false ))
                    {
                        if ( rkInproc != null)
                        {
                             strValue = (String)rkInproc.GetValue( "" );
                        }
                    }
                }
            }
            return strValue;
        }

        /// <summary>
        /// Returns the CodeBase value of the class's InprocServer32 key in the 32-bit view, or null
        /// when the key or the value is missing. Registry errors are not caught here, so they reach
        /// the caller of FindGuidCodeBase.
        /// </summary>
        public static String
        FindInprocServer32CodeBase(
            String strGuid
            )
        {
            //1) check if the guid has an InprocServer32 key
            //2) if yes -> check if the guid exists in Wow6432Node
            //3) return the CodeBase value of inprocserver32 or null if not exist

            String strPath = null;
            String strValue = null;
            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }

            // Registry key names are case-insensitive, so InProcServer32 also matches a key
            // registered as InprocServer32, and the trailing backslash still names that key
            // itself.
            strPath = String.Format("CLSID\\{0}\\InProcServer32\\", strGuid);

            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    using (RegistryKey rkInproc = rk32.OpenSubKey(strPath, false))
                    {
                        if (rkInproc != null)
                        {
                            strValue = (String)rkInproc.GetValue("CodeBase");
                        }
                    }
                }
            }
            return strValue;
        }

        /// <summary>
        /// Same lookup as FindInprocServer32CodeBase but reads the default value, normally the DLL
        /// path. Any exception, such as a denied read, is logged and null is returned instead of
        /// the exception being thrown.
        /// </summary>
        public static String
        FindInprocServer32(
            String strGuid
            )
        {
            //1) check if the guid has an InprocServer32 key
            //2) if yes -> check if the guid exists in Wow6432Node
            //3) return value of inprocserver32 or null if not exist

            String strPath = null;
            String strValue = null;
            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }

            strPath = String.Format("CLSID\\{0}\\InProcServer32\\", strGuid);

            try
            {
                using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
                {
                    if (rk32 != null)
                    {
                        using (RegistryKey rkInproc = rk32.OpenSubKey(strPath, false))
                        {
                            if (rkInproc != null)
                            {
                                strValue = (String)rkInproc.GetValue("");
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
        
            return strValue;
        }

        /// <summary>
        /// Tries three sources in order and stops at the first that is neither null nor empty.
        /// Example: a class with an InprocServer32 default value but no CodeBase gets that default
        /// value. A class with neither falls through to FindLocalServer32, and a class with no
        /// server key at all ends with "" from that method rather than null.
        /// </summary>
        public static String
        FindGuidCodeBase(
            String strGuid
            )
        {
            //1) search in the 32Bit part of the registry if there is an inprocserver32
            //1a) yes -> in this case this is comonent is of our interest
            //1b) no -> search for a localserver32

            String strVal = null;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }

            strVal = FindInprocServer32CodeBase(strGuid);
            if ( String.IsNullOrEmpty(strVal))
            {
                strVal = FindInprocServer32(strGuid);
                if ( String.IsNullOrEmpty(strVal))
                {
                    strVal = FindLocalServer32(strGuid);
                }
            }

            return strVal;
        }

        /// <summary>
        /// True exactly when CLSID\&lt;guid&gt; can be opened read-only in the 32-bit class view.
        /// On a 32-bit OS that view is the ordinary one, so there it only checks that the class is
        /// registered at all.
        /// </summary>
        public static Boolean
        IsGuidExistsInWow6432Node (
            String strGuid
            )
        {
            Boolean bRetVal = false;
            if ( String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            String strPath = String.Format("CLSID\\{0}", strGuid);
            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    using (RegistryKey rk64 = rk32.OpenSubKey(strPath, false))
                    {
                        if ( rk64 != null)
                        {
                            bRetVal = (rk64 != null);
                        }
                    }
                }
            }

            return bRetVal;
        }

        #endregion

        #region Private Static Functions 

        /// <summary>
        /// Writes AppID = &lt;guid&gt; under the class's CLSID key in the 32-bit view, so the class
        /// points to an AppID key with the same name as its CLSID. CreateSubKey opens or creates
        /// the key and needs write access; when that is denied it throws, and Activate logs and
        /// rethrows the exception.
        /// </summary>
        private static Boolean
        AddAppIDValue(
            String strGuid
            )
        {
            String strPath = null;
            Boolean bRetVal = false;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            // On a 32-bit OS there is no separate 32-bit branch, and every add and delete step
            // returns true at once without touching the registry.
            if ( false == System.Environment.Is64BitOperatingSystem)
            {
                //AppID Value only needed on 64Bit OS
                return true;
            }

            strPath         = String.Format("CLSID\\{0}", strGuid);

            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    using (RegistryKey rkSub = rk32.CreateSubKey(strPath ))
                    {
                        if( rkSub != null )
                        {
                            // set the Appid value
                            rkSub.SetValue("AppID", strGuid );
                            bRetVal = true;
                        }
                    }

                }
            }
            return bRetVal;

        }

        /// <summary>
        /// Removes the AppID value under the class's CLSID key. A value that is already absent is
        /// ignored, but a missing CLSID key returns false.
        /// </summary>
        private static Boolean
        DeleteAppIDValue(
            String strGuid
            )
        {
            String  strPath   = null;
            Boolean bRetVal=false;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            if (false == System.Environment.Is64BitOperatingSystem)
            {
                //AppID Value only needed on 64Bit OS
                return true;
            }

            strPath = String.Format("CLSID\\{0}", strGuid);

            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    using (RegistryKey rkSub = rk32.OpenSubKey(strPath, true ))
                    {
                        if( rkSub != null )
                        {
                            rkSub.DeleteValue ( "AppID", false );
                            bRetVal = true;
                        }
                    }

                }
            }
            return bRetVal;

        }

        /// <summary>
        /// Creates AppID\&lt;guid&gt; in the 32-bit class view, or opens it if present. Success
        /// only means the key is available; no values are written here.
        /// </summary>
        private static Boolean
        AddAppIDKey(
            String strGuid
            )
        {
            String strPath = null;
            Boolean bRetVal = false;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            if (false == System.Environment.Is64BitOperatingSystem)
            {
                //AppID Value only needed on 64Bit OS
                return true;
            }

            strPath         = String.Format(@"AppID\{0}", strGuid);

            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    using (RegistryKey rkApp = rk32.CreateSubKey(strPath))
                    {
                        if( rkApp != null)
                        {
                            bRetVal = rkApp != null;
                                        
                        }
                    }

                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Deletes AppID\&lt;guid&gt; with all its subkeys and values. Passing false to
        /// DeleteSubKeyTree makes a missing key no error, so the result is true whenever the base
        /// view opens.
        /// </summary>
        private static Boolean
        DeleteAppIDKey(
            String strGuid
            )
        {
            String  strPath   = null;
            Boolean bRetVal=false;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            if (false == System.Environment.Is64BitOperatingSystem)
            {
                //AppID Value only needed on 64Bit OS
                return true;
            }

            strPath = String.Format(@"AppID\{0}", strGuid);

            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    rk32.DeleteSubKeyTree(strPath, false);
                    bRetVal = true;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Writes an empty DllSurrogate value on AppID\&lt;guid&gt;, creating the key if needed. An
        /// empty DllSurrogate tells COM to load the in-process server into the system-supplied
        /// surrogate, a dllhost process, which is the process CNetComFunctions later looks for.
        /// </summary>
        private static Boolean
        AddDllSurrogateValue(
            String strGuid
            )
        {
            String strPath = null;
            Boolean bRetVal = false;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            if (false == System.Environment.Is64BitOperatingSystem)
            {
                //AppID Value only needed on 64Bit OS
                return true;
            }

            strPath = String.Format("AppID\\{0}", strGuid);

            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    using (RegistryKey rkSub = rk32.CreateSubKey(strPath))
                    {
                        if( rkSub != null)
                        {
                            // set the DllSurrogate value
                            rkSub.SetValue("DllSurrogate", "");
                            bRetVal = true;
                        }
                    }

                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Removes DllSurrogate from AppID\&lt;guid&gt;. Returns true even when the key or the
        /// value is missing, because only a failed open of the base view leaves the result false.
        /// </summary>
        private static Boolean
        DeleteDllSurrogateValue(
            String strGuid
            )
        {
            String  strPath   = null;
            Boolean bRetVal=false;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            if (false == System.Environment.Is64BitOperatingSystem)
            {
                //AppID Value only needed on 64Bit OS
                return true;
            }

            strPath = String.Format("AppID\\{0}", strGuid);

            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    using (RegistryKey rkSub = rk32.OpenSubKey(strPath, true))
                    {
                        if (rkSub != null)
                        {
                            rkSub.DeleteValue("DllSurrogate", false);
                        }
                        bRetVal = true;
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Writes the same empty DllSurrogate value, this time under
        /// SOFTWARE\Classes\AppID\&lt;guid&gt; of the local machine hive in the 32-bit view. The
        /// key is only opened, never created, so if it does not exist the method returns false, and
        /// Activate then returns false.
        /// </summary>
        private static Boolean
        AddLocalMachineAppID(
            String strGuid
            )
        {
            Boolean bRetVal = false;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            if (false == System.Environment.Is64BitOperatingSystem)
            {
                //AppID Value only needed on 64Bit OS
                return true;
            }


            String mystr = String.Format(@"SOFTWARE\Classes\AppID\{0}", strGuid);
                       

            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    // OpenSubKey with writable set to true returns null for a missing key, which
                    // leaves bRetVal false.
                    using (RegistryKey rkSub = rk32.OpenSubKey(mystr, true))
                    {
                        if (rkSub != null)
                        {
                            // set the DllSurrogate value
                            rkSub.SetValue("DllSurrogate", "");
                            bRetVal = true;
                        }
                    }

                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns true also when the AppID key is already gone, as it is after DeleteAppIDKey.
        /// </summary>
        private static Boolean
        DeleteLocalMachineAppID(
            String strGuid
            )
        {
            Boolean bRetVal = false;

            if (String.IsNullOrEmpty(strGuid))
            {
                throw new ArgumentException("strGuid can not be empty!");
            }
            if (false == System.Environment.Is64BitOperatingSystem)
            {
                //AppID Value only needed on 64Bit OS
                return true;
            }


            String mystr = String.Format(@"SOFTWARE\Classes\AppID\{0}", strGuid);


            using (RegistryKey rk32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                if (rk32 != null)
                {
                    // Only the DllSurrogate value is removed here; the key itself is never deleted
                    // by this method.
                    using (RegistryKey rkSub = rk32.OpenSubKey(mystr, true))
                    {
                        if (rkSub != null)
                        {

                            rkSub.DeleteValue("DllSurrogate", false);
                        }
                        bRetVal = true;
                    }

                }
            }
            return bRetVal;
        }
        #endregion Private Static Functions 



    }
}
