using Microsoft.Win32;
using ELSAVIO.Common.Logging;
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


//NOTE: Assembly Binding Log Viewer (fusion.dll) can be used to further debug this code

namespace solviRa
{

    //Declared Class Interface as AutoDual, i.e. public methods and its properties/events are
    //exposed as individual members in the event source's vtable and they are accessible via
    //both early and late binding as well as any we use the alternative of wrapping all public
    //interface members of type library within an IDispatch-based interface with all members of 
    //type variant
    //
    //There is no reason to declare a custom public interface for the component. The public 
    //methods and properties and their IDs are automatically available through the class 
    //interface. 
    //
    //Unless we provide your own public interfaces and set them to the default for your class, 
    //each time we change a public method declaration, we breaks all existing clients
    //(breaks versioning statement - never modify or delete the members of declared interfaces)
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid(_GuidValue)]
    [ComVisible(true)]
    public class CNetAssembliesChecker
    {

        #region CONSTRUCTORS AND DESTRUCTORS
        //constructor
        public CNetAssembliesChecker()
        {
            _stop = true;
            _running = false;
            _ApplicationPathName = string.Empty;
            _BinariesPathName = string.Empty;
        }

        //destructor
        ~CNetAssembliesChecker()
        {
            //confirm stop
            Stop();
            // The flags and paths are reset after Stop. The path fields are static, so this clears
            // them for every instance in the AppDomain.
            _stop = true;
            _running = false;
            _ApplicationPathName = string.Empty;
            _BinariesPathName = string.Empty;
        }
        #endregion

        #region PUBLIC FUNCTIONS
        public void Run()
        {
            // Both flags are checked, so repeated Run calls never subscribe the handler twice, and
            // a second subscription would run the resolver twice for every miss.
            if (!_running && _stop)
            {
                Logger.Info("Run");
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);
                _stop = false;
                _running = true;
            }
        }

        public void Stop()
        {
            if (!_stop && _running)
            {
                Logger.Info("Stop");
                // Removing a new delegate works because delegate equality compares target and
                // method, and ResolveAssembly is static, so this unhooks the handler that Run
                // added.
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(ResolveAssembly);
                _stop = true;
                _running = false;
                _ApplicationPathName = string.Empty;
            }
        }
        #endregion

        #region PRIVATE FUNCTIONS
        //purpose: resolves assembly - handles AssemblyResolve event
        //
        //parameters: sender - its event source
        //            args - event args
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            Assembly resolvedAssembly = null;
            string assemblyName = string.Empty;
            string fullPathName = string.Empty;

            assemblyName = new AssemblyName(args.Name).Name;
            if (!string.IsNullOrEmpty(assemblyName))
            {
                //Note: .resources assemblies are not resolved here
                if (assemblyName.EndsWith(".resources")) return null;

                // The application path is cached in a static field, so the shared memory is read
                // only on the first miss after start. Stop clears it so the next Run reads it
                // again.
                if (string.IsNullOrEmpty(_ApplicationPathName))
                {
                    _ApplicationPathName = ReadApplicationPathName();
                }

                if (!string.IsNullOrEmpty(_ApplicationPathName))
                {
                    fullPathName = Path.Combine(_ApplicationPathName, assemblyName + ".dll");
                    // LoadFile loads the exact path given. When the file is missing it throws
                    // rather than returning null, so the file is checked before loading.
                    if (File.Exists(fullPathName)) resolvedAssembly = Assembly.LoadFile(fullPathName);

                    // The binaries folder is read and cached here, and it is used for a second
                    // load attempt in this method.
                    if (resolvedAssembly == null)
                    {
                        if (string.IsNullOrEmpty(_BinariesPathName))
                        {
                            //atleast one user has had to put the required dlls in the binaries folder
                            _BinariesPathName = ReadBinariesPathName();
                        }
                        if (!string.IsNullOrEmpty(_BinariesPathName))
                        {
                            string binariesFullPathName = Path.Combine(_BinariesPathName, assemblyName + ".dll");
                            if (File.Exists(binariesFullPathName)) resolvedAssembly = Assembly.LoadFile(binariesFullPathName);
                        }
                    }

                    if (resolvedAssembly == null)
                    {
                        MessageBox.Show(string.Format("Cannot located assembly: {0}", fullPathName));

                    }
                }
            }
            Logger.Info("returns: " + fullPathName + "---" + resolvedAssembly);
            Logger.Info("ResolveAssembly Assembly Start");
            return resolvedAssembly;
        }

        //NOTE: use same names here and in Presenter.dll
        private static string ApplicationPathNameShm
        {
            get { return _ApplicationPathNameShm; }
        }

        //read the application pathname from an existing shared memory
        private static string ReadApplicationPathName()
        {
            string retValue = string.Empty;
            Byte[] xByte = null;

            // OpenExisting expects the native side to have created the mapping first. When no
            // mapping with this name exists, the call throws instead of returning an empty path.
            using (var sharedMem = MemoryMappedFile.OpenExisting(CNetAssembliesChecker.ApplicationPathNameShm))
            {
                using (var accessor = sharedMem.CreateViewAccessor())
                {
                    //first two bytes contains the buffer length
                    xByte = new byte[accessor.ReadUInt16(0)];
                    //third byte onwards contains the buffer itself
                    accessor.ReadArray(2, xByte, 0, xByte.Length);
                    retValue = Encoding.ASCII.GetString(xByte);
                }
            }
            return retValue;
        }

        private static string ReadBinariesPathName()
        {
            string retValue = string.Empty;
            // This reads from the current user's hive only. When the key is missing, OpenSubKey
            // returns null.
            retValue = Registry.CurrentUser.OpenSubKey(_RegKey).GetValue("BinariesFolder") as string;
            return retValue;
        }

        #endregion

        #region DEFINES
        //Guid generated using Microsoft Create GUID tool
        private const string _GuidValue = "C296F67E-E8F4-4ac8-9796-5DBAB178BD4B";
        //registry key for accessing user/local POI/PCI shared folder
        private const string _RegKey = @"Software\brinolin\SmartOffice\CurrentVersion\Settings\Components.Net";
        //define value used to create shared memory where the C++ component has an equivalent private variable used to access the shared folder maintained by NetPres
        private const string _ApplicationPathNameShm = "828F996D-64A0-40d4-84D5-34D4129AA4EA";
        #endregion

        #region VARIABLES
        private bool _stop;
        private bool _running;
        private static string _ApplicationPathName = string.Empty;
        private static string _BinariesPathName = string.Empty;
        #endregion
    }
}
