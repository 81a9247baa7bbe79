/*
 * Creates and drives late-bound COM objects by ProgID and tracks the surrogate processes that
 * 32-bit in-process classes start. In a 64-bit process CreateX86ComLibrary may first register the
 * class for the system surrogate through CNet64BitComActivator. It then snapshots dllhost
 * processes before and after CreateObject and writes each new dllhost PID into its own XML file in
 * the analyzer temp path; CNetDllHosterManager.CleanUpDllHosters later reads these files to end
 * those processes. GetOleComFilename uses the activator lookups to report a class's server path.
 * The other helpers use reflection for properties and methods, test administrator rights and
 * signal named events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Threading;

using System.Xml.Linq;
using System.Windows.Forms;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
    public static class CNetComFunctions
    {

        #region Windows API access

        [DllImport("user32.dll")]
        private static extern IntPtr GetFocus();

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetFocus(IntPtr hWnd);


        #endregion


        #region Windows functions

        /// <summary>
        /// Walks Application.OpenForms and returns the handle of the first form that contains the
        /// focused control, or IntPtr.Zero when no open form of this application has focus.
        /// </summary>
        public static System.IntPtr
        GetCurrentFocus()
        {
            foreach (Form frm in System.Windows.Forms.Application.OpenForms)
            {
                if (frm.ContainsFocus)
                {
                    return frm.Handle;
                }
            }
            return IntPtr.Zero;
        }

        #endregion

        #region "Public Functions"

        #region For each ActiveX Exe instance create a new process

        /// <summary>
        /// Any failure to create the object shows a modal message box, which blocks the calling
        /// thread until it is closed. It then throws InvalidOperationException without the original
        /// exception attached as the inner exception.
        /// </summary>
        public static Object CreateActiveXExe(String ComponentClassName)
        {
            if (String.IsNullOrWhiteSpace(ComponentClassName))
            {
                throw (new ArgumentException("ComponentClassName can not be empty or null"));
            }

            // Created by ProgId through CreateObject, which also finds a managed class by its ProgId
            // (Type.GetTypeFromProgID is not implemented under Mono).
            try
            {
                return Microsoft.VisualBasic.Interaction.CreateObject(ComponentClassName);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("No Type found for <" + ComponentClassName + ">");
                throw (new InvalidOperationException("No Type found for <" + ComponentClassName + ">"));
            }
        }

        /// <summary>
        /// Releases the runtime callable wrapper's reference to the COM object; if the argument is
        /// not a COM object, ReleaseComObject throws and that exception is swallowed. GC.Collect
        /// runs in finally either way, so every call forces a full collection.
        /// </summary>
        public static void ReleaseActiveXExe(Object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception)
            {
                obj = null;
            }
            finally
            {
                System.GC.Collect();
            }
        }

        #endregion

        #region Create Com object

        /// <summary>
        /// In order to create an x86 instance of a mp4View::Document you have to 
        /// go through the following steps:
        /// 1) Check if the Guid for the ProgID
        /// 2) Find a path in \Software\Classes\<ProgID of Guid>\CLSID
        /// 3) Check if the same guid exists in Wo632Node
        /// 4) At this point there exist two guids but both from different registries
        ///    and NOT ACCESSABLE 
        /// 5) In Order to make both guids accessable we need to change the AppID [String.Empty]
        ///    for both guids
        /// 6) this is done by creating an AppID Name for Wow6432Node and the 
        ///    64-Bit Registry and defining the AppID value of the same name
        /// 7) Create a Type of the passed ProgID -> On a 64Bit OS it will be forced a x64 version 
        ///    and also
        /// 8) CREATEINSTANCE
        /// ONLY ON 64BIT PROCESS
        /// pids of DLLhost created through the Worker Process Assembly in sys-OLE
        /// if the worker Assembly is executed under 64Bit.
        /// On the 64Bit system also a DLLHost is running that should not have been created
        /// Therefore a differential List of the x86 DllHosts generated throug the SOA 
        /// Worker Assembly sys_OLE before and after instance creation is required
        /// </summary>
        public static Object CreateX86ComLibrary(String strProgID, out Int32 pid)
        {
            // IntPtr.Size is 8 only in a 64-bit process, so this flag means a 64-bit process, not
            // merely a 64-bit OS. A 32-bit process on a 64-bit OS therefore skips both the
            // activator and the dllhost tracking.
            Boolean b64BitOS        = IntPtr.Size == 8;
            Boolean bIsAdministrator = IsAdministrator();

            // pid stays -1 on failure and when no new dllhost appears.
            pid = -1;
            Logger.Debug(String.Format("CreateX86ComLibrary [{0}]", strProgID));

            //valid strProgID
            if (String.IsNullOrWhiteSpace(strProgID))
            {
                Logger.Error(String.Format("CreateX86ComLibrary [{0}] - failed 1", strProgID));
                throw (new ArgumentException("strProgID can not be empty or null"));
            }

            try
            {
                Stopwatch timer = new Stopwatch();
                timer.Start();

                //1) Run the 32-Bit Activator if we are running under a 64-Bit Process
                if (b64BitOS && bIsAdministrator)
                {
                    // Activation needs administrator rights to write the registry; without them
                    // the object is created with whatever registration already exists. A false
                    // result is only logged, while an exception from Activate reaches the catch
                    // below and the method returns null.
                    if (false == CNet64BitComActivator.Activate(strProgID))
                    {
                        // instance can not be created since the 64Bit activator failed
                        Logger.Error(String.Format("_64BitComActivator::Activate [{0}] failed", strProgID));
                    }
                }
                Dictionary<Int32, Process> cDictBefore = null;
                Dictionary<Int32, Process> cDictAfter  = null;

                //before and after X86CreateInstance if we are running in a 64Bit 
                if (b64BitOS)
                {
                    // The difference between this snapshot and the one taken after CreateObject
                    // identifies the surrogate started for this object; any dllhost that starts in
                    // between for another reason is counted as well.
                    cDictBefore = CNetComFunctions.GetCreatedDllHosters();
                }
                
                Logger.Debug(String.Format("Is64Bits: {0}", b64BitOS.ToString()));
                Logger.Debug(String.Format("bIsAdministrator: {0}",bIsAdministrator.ToString()));
                //2) + 3) Create Intance by ProgId (CreateObject throws when the ProgId is unknown)
                //At this point in time a DllHost should created
                Object objComLibrary = Microsoft.VisualBasic.Interaction.CreateObject(strProgID);
                Logger.Trace(objComLibrary.GetType());
                if (b64BitOS)
                {
                    cDictAfter = CNetComFunctions.GetCreatedDllHosters();
                }
                timer.Stop();

                if (b64BitOS)
                {
                    // Example: before holds PIDs 100 and 200, after holds 100, 200 and 340. The
                    // difference is {340}, one XML file is written for 340, and pid becomes 340.
                    // If several new PIDs appear, each gets its own file and pid takes the first
                    // key the dictionary enumerates.
                    Dictionary<Int32, Process> cDictNewlyCreated = GetNewlyCreatedDllHosters(cDictBefore, cDictAfter);
                    if( cDictNewlyCreated != null)
                    {
                        foreach(KeyValuePair<int,Process> cDllHosterPair in cDictNewlyCreated)
                        {
                            String strFilename = GenerateDllHosterFilename();
                            SaveDllHosterPIDToXML(cDllHosterPair.Key, strFilename);
                        }
                        if(cDictNewlyCreated.Count>0)
                        {
                            pid = cDictNewlyCreated.Keys.ElementAt(0);
                        }
                    }
                }
                return objComLibrary;
                
            }
            catch (Exception ex)
            {
                // Every failure ends here, including an unknown ProgID, an exception from
                // Activate, or an error writing a PID file after the object was created. The error
                // is logged, a modal message box is shown and null is returned instead of
                // throwing.
                Logger.Error(String.Format("{0}", strProgID), ex);
                System.Windows.Forms.MessageBox.Show(String.Format("Unable to load '{0}'.{1}{1}Execute 'mpNetRegisterAll.exe' to register the missing file correctly.",
                    strProgID, Environment.NewLine),
                    "Unregistered file",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return null;
            }
        }

        /// <summary>
        /// Copies cAfter and removes every PID already present in cBefore, so only processes that
        /// started between the two snapshots remain. The result is never null but may be empty.
        /// Matching is by PID alone, and both arguments must be non-null, otherwise the constructor
        /// or the loop throws.
        /// </summary>
        public static Dictionary<Int32,Process> 
        GetNewlyCreatedDllHosters(
            Dictionary<Int32, Process>  cBefore, 
            Dictionary<Int32,Process>   cAfter)
        {
            Dictionary<Int32, Process> cRet = new Dictionary<Int32, Process>(cAfter);

            foreach (KeyValuePair<Int32, Process> kPair in cBefore)
            {
                if (cRet.Keys.Contains(kPair.Key))
                {
                    cRet.Remove(kPair.Key);
                }
            }
            return cRet;
        }

        /// <summary>
        /// Snapshot of all running processes named dllhost, keyed by PID; GetProcessesByName
        /// matches the name without the .exe extension.
        /// </summary>
        public static Dictionary<Int32, Process> 
        GetCreatedDllHosters()
        {
            Dictionary<Int32, Process> cRet = new Dictionary<int, Process>();

            foreach (Process cProcess in Process.GetProcessesByName("dllhost").ToArray<Process>())
            {
                cRet.Add(cProcess.Id, cProcess);
            }
            return cRet;
        }

        /// <summary>
        /// Builds a name from a fixed prefix and a new GUID in the analyzer temp path, so every
        /// recorded dllhost gets its own file. The prefix and the .xml suffix must stay in step
        /// with the search pattern in CNetDllHosterManager.CleanUpDllHosters.
        /// </summary>
        private static String GenerateDllHosterFilename()
        {
            String  strProcPath = PathExtensions.GetAnalyzerTempPath();
            String  strPID      = Guid.NewGuid().ToString();
            String  strFilename =  String.Format(
                "{0}{1}{2}",
                @"mpMonitoringSoaNET-DllHoster-",
                strPID,
                @".xml");

            return System.IO.Path.Combine(strProcPath, strFilename);
        }

        /// <summary>
        /// Writes a small XML document with one DllHoster element holding the PID in an Id child,
        /// which is the shape GetDllHosterID reads back. An existing file of the same name is
        /// deleted first. Write errors are logged and rethrown; in CreateX86ComLibrary they lead to
        /// its null result.
        /// </summary>
        private static void SaveDllHosterPIDToXML(Int32 PID, String Filename)
        {
            if (String.IsNullOrWhiteSpace(Filename))
            {
                throw new ArgumentException("Filename can not be null or empty!");
            }

            if (File.Exists(Filename))
            {
                File.Delete(Filename);
            }
            try
            {
                using (StreamWriter sw = new StreamWriter(Filename))
                {
                    String strLine = String.Empty;

                    strLine = "<?xml version=\"1.0\"?>";
                    sw.WriteLine(strLine);

                    strLine = "<DllHosters>";
                    sw.WriteLine(strLine);

                    strLine = "   <DllHoster>";
                    sw.WriteLine(strLine);

                    strLine = String.Format("   <Id>{0}</Id>", PID.ToString());
                    sw.WriteLine(strLine);

                    strLine = "   </DllHoster>";
                    sw.WriteLine(strLine);

                    strLine = "</DllHosters>";
                    sw.WriteLine(strLine);

                    sw.Flush();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }

        }

        public static void ReleaseX86ComLibrary(Object obj)
        {
            try
            {
                obj = null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                obj = null;
            }

        }
        #endregion

        #region Retrieve Type of Com Library

        /// <summary>
        /// Resolves the ProgID to a CLSID and returns FindGuidCodeBase's result only when that
        /// CLSID is registered in the 32-bit view. That result is the code base, the in-process
        /// server path or the local server entry. Returns null for an unknown ProgID or a class
        /// without a 32-bit registration; an empty ProgID throws ArgumentException, which is logged
        /// and rethrown.
        /// </summary>
        public static String GetOleComFilename(String ProgId)
        {
            String strFileName = null;

            try
            {
                strFileName = null;
                String strGUID = CNet64BitComActivator.FindGuidFromProgID(ProgId);
                if (!String.IsNullOrWhiteSpace(strGUID))
                {
                    if (CNet64BitComActivator.IsGuidExistsInWow6432Node(strGUID))
                    {
                            strFileName = CNet64BitComActivator.FindGuidCodeBase(strGUID);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }


            return strFileName;
        }
        #endregion

        #region Retrieving Com value


        /// <summary>
        /// Reads a property by name through Type.InvokeMember with GetProperty. Returns null
        /// without calling anything if either object argument is null or the name is empty;
        /// exceptions from the call itself are not caught.
        /// </summary>
        public static Object GetOleComProperty(Object ComObject, Type ObjectType, String PropertyName)
        {
            Object objRetVal = null;
            if (ComObject == null)
            {
                return objRetVal;
            }
            if (ObjectType == null)
            {
                return objRetVal;
            }
            if (String.IsNullOrEmpty(PropertyName))
            {
                return objRetVal;
            }
            objRetVal = ObjectType.InvokeMember(PropertyName, System.Reflection.BindingFlags.GetProperty, null, ComObject, null);

            return objRetVal;
        }
        #endregion

        #region Set Com Values

        /// <summary>
        /// Uses the same guards as GetOleComProperty, but invalid input returns silently, so a
        /// caller cannot tell a skipped set from one that succeeded. The value is passed as the
        /// single argument of the property setter.
        /// </summary>
        public static void SetOleComProperty(Object ComObject, Type ObjectType, String PropertyName, Object PropertyValue)
        {
            if (ComObject == null)
            {
                return;
            }
            if (ObjectType == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(PropertyName))
            {
                return;
            }
            ObjectType.InvokeMember(PropertyName, System.Reflection.BindingFlags.SetProperty, null, ComObject, new Object[] { PropertyValue });
        }
        #endregion

        #region Invokes Com Method of ComObjectt

        /// <summary>
        /// Calls a parameterless method by name. The ObjectType parameter is not read: the type
        /// comes from ComObject.GetType(), and no arguments are passed, so only methods callable
        /// without arguments can be invoked this way.
        /// </summary>
        public static Object InvokeOleComMethod(Object ComObject, Type ObjectType, String MethodName)
        {
            Object objRetVal = null;

            if (ComObject == null)
            {
                return objRetVal;
            }

            if (String.IsNullOrEmpty(MethodName))
            {
                return objRetVal;
            }

            Type ComType = ComObject.GetType();
            if (ComType == null)
            {
                return objRetVal;
            }
            objRetVal = ComType.InvokeMember(MethodName, System.Reflection.BindingFlags.InvokeMethod, null, ComObject, null);

            return objRetVal;
        }
        #endregion

        #region IsAdministrator()
        /// <summary>
        /// Tests whether the current Windows token is in the built-in Administrators role. Under
        /// UAC, a process that is not elevated gets false even when it runs under an administrator
        /// account.
        /// </summary>
        public static Boolean IsAdministrator()
        {
            return (new WindowsPrincipal(WindowsIdentity.GetCurrent()))
                   .IsInRole(WindowsBuiltInRole.Administrator);
        }
        #endregion

        #region AutomationInvocationCompleted()
        /// <summary>
        /// Signals completion through two named events that must already exist; nothing is created
        /// here. If the completion event cannot be opened, nothing is signaled and false is
        /// returned. Otherwise, when status is true, the status event is set first, so a waiter
        /// woken by the completion event can already test it; the completion event is then set
        /// either way and true is returned.
        /// </summary>
        public static Boolean AutomationInvocationCompleted(Boolean status)
        {
            Boolean bRetVal = false;
            EventWaitHandle ewkHandle = null;



            EventWaitHandle ewkAutomationStatusOK = null;
            const String strAutomationStatusOkEventName = "cef5b382-0c85-4a7f-9f73-77fee19276a0";
            try
            {
                EventWaitHandle.TryOpenExisting("66e06600-1c69-4689-8394-cf7e591e6cb1", out ewkHandle);
                if (ewkHandle != null)
                {
                    if (status)
                    {
                        EventWaitHandle.TryOpenExisting(strAutomationStatusOkEventName, out ewkAutomationStatusOK);
                        if (ewkAutomationStatusOK != null)
                        {
                            ewkAutomationStatusOK.Set();
                        }
                    }
                    ewkHandle.Set();
                    bRetVal = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Disposing closes only this process's handles; the named events remain for as
                // long as other handles to them are open.
                if (ewkAutomationStatusOK != null)
                {
                    ewkAutomationStatusOK.Dispose();
                    ewkAutomationStatusOK = null;
                }

                if (ewkHandle != null)
                {
                    ewkHandle.Dispose();
                    ewkHandle = null;
                }
            }

            return bRetVal;
        }


        #endregion

        #endregion
    }
}
