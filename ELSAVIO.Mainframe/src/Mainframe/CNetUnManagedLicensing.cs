/*
 * Wraps an out-of-process COM licensing server: it resolves the server's executable through a
 * ProgID decrypted at runtime, checks that the path and registered CLSID match expected values,
 * creates the COM object and then watches the executable on disk. The late-bound object in
 * _UnmanagedLicensingLayer is shared state, and every method that forwards to it returns false
 * until StartLicenseServerWatch has assigned it. At start the watcher stores the file's SHA1 hash,
 * its last-write stamp and the server's process id. File-system events compare fresh values
 * against those baselines, or simply report a create, delete or rename, and call the heartbeat
 * delegate when anything is off. Dispose stops the watcher and releases the COM object.
 */
namespace ELSAVIO.Mainframe
{
    using ELSAVIO.Common;
    using ELSAVIO.Common.Logging;
    using System;
    using System.IO;
    using System.Diagnostics;

    public class CNetUnManagedLicensing : IDisposable
    {
        /// <summary>
        /// These encrypted constants are passed through CProtectionString.Decrypt with cSecurityKey
        /// each time they are used, so the plain values are never cached in fields.
        /// </summary>
        private const string cProgId                = "6gUF9HNHVQpdg5K4+NhJo2vXQHTH61skkPGmvGwueAU=";
        private const string cAppName               = "6gUF9HNHVQpdg5K4+NhJo16CPm3TWezJpjIeUomxapc=";
        private const string cAppClsid              = "XUJVPv9FyZp+Sg+EzumGZ0jQ2OEHz3/2AJT3rPpdC3ZS8J3QueJ74iBlAbsNVyMU";
        private const string cSecurityKey           = "874C4681EAC7";
        private const string SmartOfficeDatFilename = "OjnsSCgEad+WgVB+fWZY2Q==";

        /// <summary>
        /// This is a late-bound COM object, so every member call on it is resolved at runtime. It
        /// stays null until StartLicenseServerWatch creates it, and it is cleared again in Dispose.
        /// </summary>
        private dynamic _UnmanagedLicensingLayer = null;

        /// <summary>
        /// The watcher is only assigned on the last part of a successful start, after a matching
        /// server process has been found.
        /// </summary>
        private LicenseServerFileWatcher _Watcher = null;
        /// <summary>
        /// File-system events can arrive on thread-pool threads, and the handlers call this
        /// delegate from there to report a suspicious server.
        /// </summary>
        private zalteNia.LicenseLayerHeartbeatDelegate _LicenseLayerHeartbeat = null;
        public CNetUnManagedLicensing()
        {
        }

        ~CNetUnManagedLicensing()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);


            // Finalization is suppressed after an explicit dispose, so the finalizer does not
            // repeat the release steps later.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            try
            {
                if (_Watcher != null)
                {
                    // Events are switched off before disposing the watcher, so the handlers are
                    // not entered while it is being torn down.
                    _Watcher.EnableRaisingEvents = false;
                    _Watcher.Dispose();
                    _Watcher = null;
                }

                if (_UnmanagedLicensingLayer != null)
                {
                    CNetComFunctions.ReleaseActiveXExe(_UnmanagedLicensingLayer);
                }
                    // The field is cleared after release, and again in the catch, so later
                    // forwarding calls see null and return false instead of using a released
                    // object.
                    _UnmanagedLicensingLayer = null;
               
            }
            catch (Exception vErr)
            {
                // Errors are logged and swallowed, so Dispose never lets an exception escape to
                // its caller or to the finalizer.
                Logger.Error(vErr, (int)CErrorHandling.CErrNumbers.CLASS_CNetUnManagedLicensing, "Dispose");
                _UnmanagedLicensingLayer = null;
            }
        }

        /// <summary>
        /// Decrypts the ProgID and asks CNetComFunctions for the registered server path, then
        /// strips quotes at both ends. For example, a registered value of "C:\Srv\srv.exe" with
        /// quotes around it comes back as C:\Srv\srv.exe. The result is empty if either step yields
        /// nothing, and the registry is queried again on every read.
        /// </summary>
        public static string Filename
        {
            get
            {
                string strFilename = string.Empty;
                string strProgId = CProtectionString.Decrypt(cProgId, cSecurityKey);
                if (!String.IsNullOrEmpty(strProgId))
                {
                    strFilename = CNetComFunctions.GetOleComFilename(strProgId);
                    if (!String.IsNullOrEmpty(strFilename))
                        strFilename = strFilename.Trim(new char[] { '"' });
                }
                return strFilename;
            }
        }

        /// <summary>
        /// Returns the SHA1 hash of the current server file as produced by CNetHashFile, or empty
        /// when there is no path or no file. StartLicenseServerWatch stores this value as a
        /// baseline and OnChanged recomputes it.
        /// </summary>
        public static string FilenameHash
        {
            get
            {
                string strHash = string.Empty;
                string strFilename = Filename;
                if (!String.IsNullOrEmpty(strFilename))
                {
                    if (File.Exists(strFilename))
                        strHash = CNetHashFile.GetHashFromFile(strFilename, CNetHashFile.SHA1);
                }
                return strHash;
            }
        }

        /// <summary>
        /// Formats the local last-write time as a 14-digit string with second precision. Two writes
        /// within the same second therefore give the same stamp, and the result is empty when the
        /// path or the file is missing.
        /// </summary>
        public static string FilenameModifiedDateTime
        {
            get
            {
                string strDateTimeStamp = string.Empty;
                string strFilename = Filename;
                if (!String.IsNullOrEmpty(strFilename))
                {
                    if (File.Exists(strFilename))
                    {
                        strDateTimeStamp = File.GetLastWriteTime(strFilename).ToString("yyyyMMddHHmmss");
                    }
                }
                return strDateTimeStamp;
            }
        }

        /// <summary>
        /// Reads the volume file index pair of the server file through GetFileInformationByHandle.
        /// Both outputs are set to -1 first, so any path that returns false leaves them at -1.
        /// </summary>
        public static bool FilenameFixId(ref long FileIndexHigh, ref long FileIndexLow)
        {
            bool bIsSuccess = false;
            FileIndexHigh = -1;
            FileIndexLow = -1;
            string strFilename = Filename;
            if (!String.IsNullOrEmpty(strFilename))
                strFilename = strFilename.Trim(new char[] { '"' });
            if (!String.IsNullOrEmpty(strFilename))
            {
                if (File.Exists(strFilename))
                {
                    try
                    {
                        // File.Open with only a mode asks for read/write access and allows no
                        // sharing. If another process holds the file, the call throws, and the
                        // catch turns that into a false result.
                        using (FileStream objFileStream = File.Open(strFilename, FileMode.Open))
                        {
                            if (objFileStream != null)
                            {
                                NativeMethods.BY_HANDLE_FILE_INFORMATION objHandleFileInfo = new NativeMethods.BY_HANDLE_FILE_INFORMATION();
                                NativeMethods.GetFileInformationByHandle(objFileStream.SafeFileHandle, ref objHandleFileInfo);
                                FileIndexHigh = objHandleFileInfo.FileIndexHigh;
                                FileIndexLow = objHandleFileInfo.FileIndexLow;
                                objFileStream.Close();
                            }
                        }
                        // Success is only set once the using block has finished without throwing.
                        // Any exception from opening the file skips this line and returns false.
                        bIsSuccess = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return bIsSuccess;
        }

        /// <summary>
        /// Does the same index lookup as FilenameFixId, but for a file whose name is decrypted and
        /// joined to the application base directory, not for the registered COM server path.
        /// </summary>
        public static bool SpecialFilenameFixId(ref long FileIndexHigh, ref long FileIndexLow)
        {
            bool bIsSuccess = false;
            FileIndexHigh = -1;
            FileIndexLow = -1;
            string strFilename = System.AppDomain.CurrentDomain.BaseDirectory;
            strFilename = Path.Combine(strFilename, CProtectionString.Decrypt(SmartOfficeDatFilename, cSecurityKey));

            if (!String.IsNullOrEmpty(strFilename))
                strFilename = strFilename.Trim(new char[] { '"' });
            if (!String.IsNullOrEmpty(strFilename))
            {
                if (File.Exists(strFilename))
                {
                    try
                    {
                        using (FileStream objFileStream = File.Open(strFilename, FileMode.Open))
                        {
                            if (objFileStream != null)
                            {
                                NativeMethods.BY_HANDLE_FILE_INFORMATION objHandleFileInfo = new NativeMethods.BY_HANDLE_FILE_INFORMATION();
                                NativeMethods.GetFileInformationByHandle(objFileStream.SafeFileHandle, ref objHandleFileInfo);
                                FileIndexHigh = objHandleFileInfo.FileIndexHigh;
                                FileIndexLow = objHandleFileInfo.FileIndexLow;
                                objFileStream.Close();
                            }
                        }
                        bIsSuccess = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return bIsSuccess;
        }

        /// <summary>
        /// This is write-only. The handlers read the field when an event fires, so the delegate can
        /// be assigned before or after the watch starts.
        /// </summary>
        public zalteNia.LicenseLayerHeartbeatDelegate LicenseLayerHeartbeat
        {
            set
            {
                _LicenseLayerHeartbeat = value;
            }
        }

        /// <summary>
        /// Returns empty before the COM object exists; after that it returns the object's
        /// late-bound Info value.
        /// </summary>
        public string Info
        {
            get
            {
                string strResult = "";
                if (_UnmanagedLicensingLayer == null)
                    return strResult;

                strResult = _UnmanagedLicensingLayer.Info;
                return strResult;
            }
        }

        /// <summary>
        /// Follows the same pattern as Info, reading the object's Mode value.
        /// </summary>
        public string Mode
        {
            get
            {
                string strResult = "";
                if (_UnmanagedLicensingLayer == null)
                    return strResult;

                strResult = _UnmanagedLicensingLayer.Mode;
                return strResult;
            }
        }

        /// <summary>
        /// Works without the COM object. It returns the GUID registered for the decrypted ProgID
        /// only when CNet64BitComActivator also finds that GUID under Wow6432Node; otherwise it
        /// returns empty.
        /// </summary>
        public string Clsid
        {
            get
            {
                string strClsid = string.Empty;
                
                string strProgID = CProtectionString.Decrypt(cProgId, cSecurityKey);
                if (!String.IsNullOrEmpty(strProgID))
                {
                    string strGuid = CNet64BitComActivator.FindGuidFromProgID(strProgID);
                    if (!String.IsNullOrEmpty(strGuid))
                    {
                        if(CNet64BitComActivator.IsGuidExistsInWow6432Node(strGuid))
                        {
                            strClsid = strGuid;
                        }
                    }
                }
                return strClsid;
            }
        }

        public bool VerifyLicenseLevel(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseLevel(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool Method2(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return Method2(lFeature, strVersion, lSeed, ref lHash);
        }

        /// <summary>
        /// Returns false before the start. The public method names do not match the layer members
        /// they call: this one forwards to the layer's Method17, and lHash is passed by reference
        /// through the dynamic call.
        /// </summary>
        public bool VerifyLicenseSeat(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method17(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseTrial(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseTrial(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseExpiry(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseExpiry(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool Method6(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return Method6(lFeature, strVersion, lSeed, ref lHash);
        }

        /// <summary>
        /// Runs a fixed chain of checks, and any failed step returns false at once. The chain is:
        /// registered path, that path equal to the expected executable in the base directory,
        /// registered CLSID equal to the expected one, COM creation, a running server process
        /// found, and only then the watcher setup.
        /// </summary>
        public bool StartLicenseServerWatch(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            bool bResult = false;

            try
            {
                Logger.Debug("M7 - 1 Begin");
                string strFilename = string.Empty;

                Logger.Debug("M7 - 2");
                // A second call after the object exists returns true straight away, so a new COM
                // object and watcher are not created.
                if (_UnmanagedLicensingLayer != null)
                {
                    bResult = true;
                    Logger.Debug("M7 - 3");
                    return bResult;
                }

                Logger.Debug("M7 - 4");
                strFilename = Filename;
                Logger.Debug("M7 - 5");
                if (String.IsNullOrEmpty(strFilename))
                    return bResult;

                Logger.Debug("M7 - 6");
                // The registered server path must be the expected executable in this application's
                // base directory.
                if (!IsLicenseServerExist(strFilename))
                    return bResult;

                Logger.Debug("M7 - 7");
                string strProgId = CProtectionString.Decrypt(cProgId, cSecurityKey);

                Logger.Debug("M7 - 8");
                if (String.IsNullOrEmpty(strProgId))
                    return bResult;

                Logger.Debug("M7 - 9");
                // The CLSID registered for the ProgID must equal the decrypted expected CLSID.
                if (!IsClsidServerExist(strProgId))
                    return bResult;
                
                Logger.Debug("M7 - 10");
                _UnmanagedLicensingLayer = CNetComFunctions.CreateActiveXExe(strProgId);

                Logger.Debug("M7 - 11");
                if (_UnmanagedLicensingLayer == null)
                    return bResult;
                
                Logger.Debug("M7 - 12");
                int nPID = -1;
                // Each process name is lowercased and given ".exe", then matched as a prefix
                // against the file name part of the server path. For example, C:\App\Srv.exe
                // yields srv.exe, and a process named Srv becomes srv.exe and matches. The loop
                // does not break, so the last match in enumeration order wins.
                foreach(Process prg in Process.GetProcesses())
                {
                    string strVBenchProcessName = prg.ProcessName;
                    strVBenchProcessName = strVBenchProcessName.ToLower() + ".exe";
                    if (strVBenchProcessName.StartsWith(strFilename.Substring(strFilename.LastIndexOf('\\') + 1).ToLower()))
                    {
                        Logger.Debug(strFilename + " PID: " + prg.Id.ToString());
                        nPID = prg.Id;
                    }
                }

                Logger.Debug("M7 - 12.B");
                if (nPID == -1)
                    return bResult;

                Logger.Debug("M7 - 12.C");
                _Watcher = new LicenseServerFileWatcher();
                
                Logger.Debug("M7 - 13");
                if (_Watcher == null)
                    return bResult;

                Logger.Debug("M7 - 14");
                // The baselines are taken now, after the object has been created. Filename is
                // resolved again from the registry for each of these reads.
                _Watcher.FilenameHash = FilenameHash;
                _Watcher.FilenamePid = nPID;
                _Watcher.FilenameModifiedDateTime = FilenameModifiedDateTime;
                // Splits the path at the last backslash. C:\App\Srv.exe gives the filter Srv.exe
                // and the directory C:\App\ with its trailing backslash.
                _Watcher.Filter = strFilename.Substring(strFilename.LastIndexOf('\\') + 1);
                _Watcher.Path = strFilename.Substring(0, strFilename.Length - _Watcher.Filter.Length);
                _Watcher.IncludeSubdirectories = false;
                
                Logger.Debug("M7 - 15");
                // Renames raise Renamed events, while size or last-write changes raise Changed
                // events and go to OnChanged for the hash check.
                _Watcher.NotifyFilter = System.IO.NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite;

                Logger.Debug("M7 - 16");
                _Watcher.Changed += new System.IO.FileSystemEventHandler(OnChanged);
                _Watcher.Created += new System.IO.FileSystemEventHandler(OnCreated);
                _Watcher.Deleted += new System.IO.FileSystemEventHandler(OnDeleted);
                _Watcher.Renamed += new System.IO.RenamedEventHandler(OnRenamed);

                Logger.Debug("M7 - 17");
                // Events are only turned on after all four handlers are attached, so no event is
                // lost to a missing handler.
                _Watcher.EnableRaisingEvents = true;

                Logger.Debug("M7 - 18");
                bResult = true;
                Logger.Debug("M7 - 19 End");
            }
            catch (Exception vErr)
            {
                // Only the message is logged. bResult is still false at this point, because it
                // only becomes true after every step has finished.
                Logger.Error(vErr.Message);
            }

            return bResult;
        }

        /// <summary>
        /// Compares the GUID registered for the ProgID with the decrypted expected CLSID, ignoring
        /// case. An empty value from any step gives false, and any difference in format, such as
        /// braces, also fails the match.
        /// </summary>
        private bool IsClsidServerExist(string strProgId)
        {
            bool bFound = false;
            string strCompiledCLSID = string.Empty;
            string strGuid = string.Empty;

            if (String.IsNullOrEmpty(strProgId))
                return bFound;


            strGuid = CNet64BitComActivator.FindGuidFromProgID(strProgId);
            if (String.IsNullOrEmpty(strGuid))
                return bFound;

            strCompiledCLSID = CProtectionString.Decrypt(cAppClsid, cSecurityKey);
            if (String.IsNullOrEmpty(strCompiledCLSID))
                return bFound;

            if (strCompiledCLSID.ToLower() == strGuid.ToLower())
                bFound = true;

            return bFound;
        }

        /// <summary>
        /// Builds the expected server path from the base directory and a decrypted executable name.
        /// It is true only if that file exists and matches the registered path, ignoring case.
        /// </summary>
        private bool IsLicenseServerExist(string strFilename)
        {
            Logger.Debug("A1 -" + strFilename);
            if (String.IsNullOrEmpty(strFilename))
                return false;

            string strProcessName = CProtectionString.Decrypt(cAppName, cSecurityKey);
            Logger.Debug("A2 -" + strProcessName);
            if (String.IsNullOrEmpty(strProcessName))
                return false;

            string strProcessFilename = System.AppDomain.CurrentDomain.BaseDirectory;
            Logger.Debug("A3 -" + strProcessFilename);
            strProcessFilename = Path.Combine(strProcessFilename, strProcessName);
            Logger.Debug("A4 -" + strProcessFilename);

            if (!File.Exists(strProcessFilename))
                return false;

            Logger.Debug("A5 - exists");
            // The paths are compared as lowercased strings. A path that points to the same file
            // but is written differently, for example with a short name or a relative segment, is
            // not treated as equal.
            if (strProcessFilename.ToLower() == strFilename.ToLower())
                return true;

            Logger.Debug("A6 - is not equal");
            return false;
        }

        public bool Method8(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return Method8(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool VerifyLicenseQuota(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseQuota(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool VerifyLicenseRegion(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseRegion(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer's Method6, and returns false before the start.
        /// </summary>
        public bool Method11(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method6(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseModule(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseModule(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer's Method31, and returns false before the start.
        /// </summary>
        public bool VerifyLicenseExport(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method31(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseUpgrade(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseUpgrade(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool VerifyLicenseRenewal(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseRenewal(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool VerifyLicenseAudit(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseAudit(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer's Method23, and returns false before the start.
        /// </summary>
        public bool Method17(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method23(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseBilling(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseBilling(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool Method19(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return Method19(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool VerifyLicenseRegistration(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseRegistration(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer's Method28, and returns false before the start.
        /// </summary>
        public bool VerifyLicenseActivation(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method28(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseTransfer(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseTransfer(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool Method23(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return Method23(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool VerifyLicenseSupport(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseSupport(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer's Method2, and returns false before the start.
        /// </summary>
        public bool VerifyLicenseDevice(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method2(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseFloating(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseFloating(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool VerifyLicenseNetwork(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseNetwork(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool Method28(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return Method28(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer's Method33, and returns false before the start.
        /// </summary>
        public bool VerifyLicenseUser(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method33(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseSession(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseSession(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool Method31(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return Method31(lFeature, strVersion, lSeed, ref lHash);        
        }

        public bool VerifyLicenseHost(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseHost(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer's Method11, and returns false before the start.
        /// </summary>
        public bool Method33(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method11(lFeature, strVersion, lSeed, ref lHash);
        }

        /// <summary>
        /// Forwards to the layer's Method40, and returns false before the start.
        /// </summary>
        public bool VerifyLicenseCluster(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method40(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseServer(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseServer(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer member of the same name, and returns false before the start.
        /// </summary>
        public bool Method36(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method36(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool VerifyLicenseStorage(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return VerifyLicenseStorage(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Forwards to the layer's Method8, and returns false before the start.
        /// </summary>
        public bool VerifyLicenseBackup(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method8(lFeature, strVersion, lSeed, ref lHash);
        }

        /// <summary>
        /// Forwards to the layer's Method19, and returns false before the start.
        /// </summary>
        public bool VerifyLicenseCheckpoint(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            if (_UnmanagedLicensingLayer == null)
                return false;

            return _UnmanagedLicensingLayer.Method19(lFeature, strVersion, lSeed, ref lHash);
        }

        public bool Method40(int lFeature, string strVersion, int lSeed, ref int lHash)
        {
            return Method40(lFeature, strVersion, lSeed, ref lHash);        
        }

        /// <summary>
        /// Runs three checks in order, and the first one that fails ends the checking and calls the
        /// heartbeat. First the server process recorded at start must still be running, then the
        /// file hash must match, then the last-write stamp must match. A single write can raise
        /// several Changed events, and each one runs the whole check.
        /// </summary>
        private void OnChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            bool bResult = false;

            LicenseServerFileWatcher objWatcher = (LicenseServerFileWatcher)sender;
            Logger.Error("[LicenseServer Check] The current installed server has been modified.");
            Logger.Error(string.Format("[LicenseServer Check] Reason: File {0} | {1}", e.FullPath, e.ChangeType));

            // Only the stored process id is matched, not the name, so a different process that has
            // taken over the same id would still pass.
            foreach (Process prg in Process.GetProcesses())
            {
                if (prg.Id == objWatcher.FilenamePid)
                {
                    bResult = true;
                    break;
                }
            }

            // When the process is gone, the hash and stamp checks are skipped and bResult stays
            // false, which leads straight to the heartbeat.
            if (!bResult)
            {
                Logger.Error(string.Format("[CheckHeartbeat] License process pid({0}) not found.", objWatcher.FilenamePid));
            }

            if (bResult)
            {
                // Filename is resolved from the registry again here, so if the registration now
                // points to a different file, that file's hash and stamp are the ones compared.
                string newFilenameHash = FilenameHash;
                string newFilenameModifiedDateTime = FilenameModifiedDateTime;
                long newFileIndexHigh = -1;
                long newFileIndexLow = -1;
                FilenameFixId(ref newFileIndexHigh, ref newFileIndexLow);

                // The stamp is only compared when the hashes are equal. For example, a file
                // rewritten with identical bytes has the same hash but a new stamp, and that still
                // triggers the heartbeat.
                if (newFilenameHash != objWatcher.FilenameHash)
                {
                    Logger.Error(string.Format("[CheckHeartbeat] Hash code has been changed. [{0} <> {1}]", newFilenameHash, objWatcher.FilenameHash));
                    bResult = false;
                }

                if (bResult)
                {
                    if (newFilenameModifiedDateTime != objWatcher.FilenameModifiedDateTime)
                    {
                        Logger.Error(string.Format("[CheckHeartbeat] Modified datetime has been changed. [{0} <> {1}]",
                            newFilenameModifiedDateTime, objWatcher.FilenameModifiedDateTime));
                        bResult = false;
                    }
                }
            }

            if (!bResult)
            {
                // With no delegate assigned, a failed check is only logged.
                if (_LicenseLayerHeartbeat != null)
                {
                    Logger.Error("[CheckHeartbeat] License Server is suspicious.");
                    _LicenseLayerHeartbeat();
                }
            }
        }

        /// <summary>
        /// Any creation of a file matching the filter triggers the heartbeat at once, without
        /// comparing the hash.
        /// </summary>
        private void OnCreated(object sender, System.IO.FileSystemEventArgs e)
        {
            Logger.Error("[LicenseServer Check] The current installed server has been replaced.");
            if (_LicenseLayerHeartbeat != null)
                _LicenseLayerHeartbeat();
        }

        /// <summary>
        /// A deletion of the watched file triggers the heartbeat at once.
        /// </summary>
        private void OnDeleted(object sender, System.IO.FileSystemEventArgs e)
        {
            Logger.Error("[LicenseServer Check] The current installed server has been deleted.");
            if (_LicenseLayerHeartbeat != null)
                _LicenseLayerHeartbeat();
        }

        /// <summary>
        /// This fires whether the watched name is the old or the new name in the rename, and it
        /// triggers the heartbeat at once.
        /// </summary>
        private void OnRenamed(object sender, System.IO.RenamedEventArgs e)
        {
            Logger.Error("[LicenseServer Check] The current installed server has been renamed.");
            if (_LicenseLayerHeartbeat != null)
                _LicenseLayerHeartbeat();
        }
    }
}
