/*
 * Registers and unregisters an out-of-process COM server under HKEY_CLASSES_ROOT by linking a
 * ProgID to a CLSID, and that CLSID to a LocalServer32 path, which is the location of the assembly
 * containing this code. A keyboard message filter replaces the numeric keypad decimal key with the
 * current culture's decimal separator. A plain holder groups auto-reset events, a manager event
 * kind and ten event parameters.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace ELSAVIO.Mainframe
{
    
    internal class COMHelper
    {
        /// <summary>
        /// The ProgID is used both as the key name under HKEY_CLASSES_ROOT and as that key's
        /// default value.
        /// </summary>
        private const string _analyserProgId = "mpAnalyzer.Application";
        /// <summary>
        /// CLSID text without braces, which the format strings add. It is the same text the server
        /// passes to CoRegisterClassObject, so COM can map the registered class to the running
        /// factory.
        /// </summary>
        private const string _automationClassId = "36657E45-A5D8-4566-8648-A8F900F6BE4C";
        /// <summary>
        /// Builds three keys in order: the ProgID key with its default value, ProgID\clsid holding
        /// the braced CLSID, and clsid\{CLSID}\LocalServer32 holding the executable path that COM
        /// launches. The registry calls throw when the process lacks write access to
        /// HKEY_CLASSES_ROOT.
        /// </summary>
        public static void RegasmRegisterLocalServer()
        {
            // This function registers a type library similar to Regasm.
            RegistryKey keyFinal = null;
            string clsidPath;
            
            // Create a PROGID and tie it to the GUID.
            clsidPath = string.Format(@"{0}\clsid", _analyserProgId);
            using (RegistryKey keyProgID = Registry.ClassesRoot.CreateSubKey(_analyserProgId))
            {
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(clsidPath))
                {
                    keyFinal = Registry.ClassesRoot.OpenSubKey(_analyserProgId, true);
                    keyFinal.SetValue("", _analyserProgId);
                    keyFinal.Close();
                }
            }

            clsidPath = string.Format(@"{0}\clsid", _analyserProgId);
            using (keyFinal = Registry.ClassesRoot.OpenSubKey(clsidPath, true))
            {
                // The doubled braces are escapes, so a CLSID text ABC becomes {ABC}.
                string classIdString = string.Format("{{{0}}}",
                    _automationClassId);
                keyFinal.SetValue("", classIdString);
                keyFinal.Close();
            }
            
            // Create a key for the CLSID under HKEY_CLASSES_ROOT.
            clsidPath = string.Format(@"clsid\{{{0}}}", 
                _automationClassId);
            using (RegistryKey keyCLSID = Registry.ClassesRoot.CreateSubKey(clsidPath))
            {
                // Create a subkey for the local server path.
                clsidPath = string.Format(@"clsid\{{{0}}}\LocalServer32", 
                    _automationClassId);
                using (RegistryKey subkeyServer = Registry.ClassesRoot.CreateSubKey(
                    clsidPath))
                {
                    // Set the default value of the LocalServer32 key.
                    using (keyFinal = Registry.ClassesRoot.OpenSubKey(clsidPath, true))
                    {
                        keyFinal.SetValue("", System.Reflection.Assembly.GetExecutingAssembly().Location, 
                            RegistryValueKind.String);
                        keyFinal.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Deletes child keys before their parents because DeleteSubKey throws on a key that still
        /// has subkeys. Passing false turns an already missing key into a no-op, so running this
        /// twice does not throw.
        /// </summary>
        public static void RegasmUnregisterLocalServer()
        {
            string clsidPath = String.Format("clsid\\{{{0}}}\\LocalServer32", 
                _automationClassId);
            Registry.ClassesRoot.DeleteSubKey(clsidPath, false);
            clsidPath = String.Format("clsid\\{{{0}}}", 
                _automationClassId);
            Registry.ClassesRoot.DeleteSubKey(clsidPath, false);
            Registry.ClassesRoot.DeleteSubKey(
                                String.Format(@"{0}\clsid", _analyserProgId), false);
            Registry.ClassesRoot.DeleteSubKey(
                                String.Format("{0}", _analyserProgId), false);
        }

        /// <summary>
        /// Throws ArgumentException carrying the parameter name when the type is null, and
        /// otherwise does nothing.
        /// </summary>
        private static void GuardNullType(Type t, string param)
        {
            if (t == null)
            {
                throw new ArgumentException(
                    "The CLR type must be specified.", param);
            }
        }
    }
    /// <summary>
    /// Once added to the application's message filters, it swallows the keypad decimal key and
    /// sends the culture's separator instead, so under a comma culture that key types a comma.
    /// </summary>
    class DecimalKeyMessageFilter : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int VK_DECIMAL = 0x6E;

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN)
            {
                if (m.WParam.ToInt32() == VK_DECIMAL)
                {
                    SendKeys.Send(System.Threading.Thread.CurrentThread
                        .CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    // Returning true stops the original key press from being dispatched.
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Each of the ten parameter slots is created up front, so none starts null, while ResetEvents
    /// stays null until a caller assigns it.
    /// </summary>
    public class EventData
    {
        public System.Threading.AutoResetEvent[] ResetEvents = null;
        public Common.Enums.ManagerEvent ManagerEvent = Common.Enums.ManagerEvent.None;
        public mpNetDispatch.CEventParameter _varEvent1 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent2 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent3 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent4 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent5 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent6 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent7 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent8 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent9 = new mpNetDispatch.CEventParameter();
        public mpNetDispatch.CEventParameter _varEvent10 = new mpNetDispatch.CEventParameter();
    }
}
