/*
 * Creates and names components and compares component objects by reflection. CreateSOAComponent
 * first picks a unique name with GenerateName, then asks IsNETComponent whether the ProgID appears
 * in the XML component list. For a .NET entry it reads the entry's settings with
 * GetNETComponentInfo and creates the component in-process, through a separate hoster process, as
 * a page, or wrapped in a pane component; otherwise it builds a VB6 component. Each lookup reloads
 * the XML file from the configured path. Other helpers store menu-action flags in the registry,
 * cut "ACTION:" and "TYPE:" values out of argument strings, and provide VB-style string, character
 * and slow console output routines. IsEqual walks public properties recursively, using
 * IsBasicType, IsNetCollection, IsNetObject and Properties.GetFilteredProperties to decide how
 * each property is compared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using ELSAVIO.Common;
using zalteNia;
using System.IO;
using ELSAVIO.Common.Logging;
using System.Reflection;

namespace lorbeVio
{
    /// <summary>
    /// Holds no instance state; the only values its methods share are the delay constants below and
    /// the XML file and registry keys they read and write.
    /// </summary>
    public static class Globals
    {
        private const bool forceSingleStep = true;

        /// <summary>
        /// Pause in milliseconds after each character in the SlowString overloads that take no
        /// explicit delay.
        /// </summary>
        private const int DELAY = 30;

        /// <summary>
        /// Pause in milliseconds used by Wait.
        /// </summary>
        private const int DELAYLONG = 900;

        [DebuggerNonUserCode]
        public static void BreakForDebugging()
        {
            bool execute = forceSingleStep;
        }

        /// <summary>
        /// Returns true when any NetComponent element in the XML component list has a ProgID equal
        /// to the argument, ignoring case. Throws when the argument or the configured path is
        /// blank, or when the file does not exist. The file is loaded again on every call, so edits
        /// to it take effect without a restart.
        /// </summary>
        public static bool IsNETComponent(string ProgID)
        {
            bool b = false;
            XDocument xmlDoc = null;   
            string doc = string.Empty;

            if (string.IsNullOrWhiteSpace(ProgID))
                throw new ArgumentNullException("ProgID");

            string configDefaultPath = ELSAVIO.Common.RegistryItem.ConfigDefaultPath;
            if (string.IsNullOrWhiteSpace(configDefaultPath))
                throw new System.ArgumentNullException("ConfigDefaultPath");

            doc = Path.Combine(configDefaultPath, "mpNetComponents.xml");
            if (!File.Exists(doc))
                throw new System.IO.FileNotFoundException("Configuration file not found.", doc);

            xmlDoc = XDocument.Load(doc);
            if (xmlDoc == null)
                throw new System.NullReferenceException("IsNETComponent: xmlDoc reference null.");

            // Descendants finds NetComponent elements at any depth, in document order, so the
            // first matching entry wins.
            IEnumerable<XElement> vComponents = xmlDoc.Descendants("NetComponent").Select(iComponents => iComponents);
            if (vComponents == null)
                throw new System.NullReferenceException("IsNETComponent: vComponents reference null.");

            string org;
            foreach (XElement components in vComponents)
            {
                org = components.Element("ProgID").Value;
                // Entries whose ProgID is empty or whitespace are never matched.
                if (!string.IsNullOrWhiteSpace(org))
                {
                    // Both sides are lowered before comparison, so "soescrow" matches an entry
                    // written as "SOEscrow".
                    if (string.Equals(org.ToLower(), ProgID.ToLower()))
                    {
                        b = true;
                        break;
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// Performs the same lookup as IsNETComponent, but copies the settings of the first
        /// matching entry into the out parameters. Returns false when nothing matches, and then
        /// every output stays an empty string. A matching entry needs Location, ClassName,
        /// CaptionType, Type and Cpu children.
        /// </summary>
        public static bool GetNETComponentInfo(string ProgId, out string Location, out string ClassName, out string CaptionType, out string Type, out string Cpu)
        {
            bool b = false;
            XDocument xmlDoc = null;   
            string doc = string.Empty;
            Location = string.Empty;
            ClassName = string.Empty;
            CaptionType = string.Empty;
            Type = string.Empty;
            Cpu = string.Empty;

            if (string.IsNullOrWhiteSpace(ProgId))
                throw new ArgumentNullException("ProgId");

            string configDefaultPath = ELSAVIO.Common.RegistryItem.ConfigDefaultPath;
            // The binaries path is required even when no entry matches, because it is checked
            // before the file is read.
            string programPath = ELSAVIO.Common.RegistryItem.BinariesPath;

            if (string.IsNullOrWhiteSpace(configDefaultPath))
                throw new System.ArgumentNullException("ConfigDefaultPath");
            if (string.IsNullOrWhiteSpace(programPath))
                throw new System.ArgumentNullException("ProgramPath");

            doc = Path.Combine(configDefaultPath, "mpNetComponents.xml");
            if (!File.Exists(doc))
                throw new System.IO.FileNotFoundException("Configuration file not found.", doc);

            xmlDoc = XDocument.Load(doc);

            IEnumerable<XElement> vComponents = xmlDoc.Descendants("NetComponent").Select(iComponents => iComponents);
            if (vComponents == null)
                throw new System.NullReferenceException("IsNETComponent: vComponents reference null.");

            string org;
            foreach (XElement components in vComponents)
            {
                org = components.Element("ProgID").Value;
                if (!string.IsNullOrWhiteSpace(org))
                {
                    if (string.Equals(org.ToLower(), ProgId.ToLower()))
                    {
                        // Location in the XML is joined to the binaries path; for example
                        // "C:\App\bin" and "Comp\X.dll" give "C:\App\bin\Comp\X.dll". Path.Combine
                        // returns an already-rooted Location unchanged.
                        Location = Path.Combine(programPath, components.Element("Location").Value);
                        ClassName = components.Element("ClassName").Value;
                        CaptionType = components.Element("CaptionType").Value;
                        Type = components.Element("Type").Value;
                        Cpu = components.Element("Cpu").Value;

                        b = true;
                        break;
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// Records whether an action came from the menu, together with its ProgID, as the FromMenu
        /// and MenuProgID values of the UISettings key. An empty ProgID returns before anything is
        /// written. Each SetValue has its own try block, so a failure writing FromMenu is logged
        /// and MenuProgID is still attempted.
        /// </summary>
        public static void SetRegActionFromMenu(string strProgId, bool bFromMenu)
        {
            RegistryKey keyRegSettings = null;
            string strSettingsKeyPath = @"Software\obnero international\SmartOffice\CurrentVersion\Settings\UISettings";
            object objValue = null;

            if (string.IsNullOrEmpty(strProgId))
                return;

            // first try the user hive
            keyRegSettings = Registry.CurrentUser.CreateSubKey(strSettingsKeyPath);
            if (keyRegSettings == null)
            {
                keyRegSettings = Registry.LocalMachine.CreateSubKey(strSettingsKeyPath);
            }

            if (keyRegSettings != null)
            {
                // Stored as the string "1" or "0", which is the text GetRegActionFromMenu compares
                // against after trimming.
                objValue = (bFromMenu ? 1L : 0L).ToString();
                try
                {
                    keyRegSettings.SetValue("FromMenu", objValue);
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Globals: SetRegActionFromMenu(1) => {0}", ex));
                }

                objValue = strProgId;
                try
                {
                    keyRegSettings.SetValue("MenuProgID", objValue);
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Globals: SetRegActionFromMenu(2) => {0}", ex));
                }
            }

            if (keyRegSettings != null)
            {
                keyRegSettings.Close();
                keyRegSettings = null;
            }
        }

        /// <summary>
        /// Reads back what SetRegActionFromMenu stored. It returns true only when FromMenu trims to
        /// "1", and puts the trimmed MenuProgID in strProgID. strProgID is reset to "" first, so it
        /// stays empty when neither hive has the key.
        /// </summary>
        public static bool GetRegActionFromMenu(ref string strProgID)
        {
            bool b = false;
            string strValue = "";
            RegistryKey keyRegSettings = null;
            string strSettingsKeyPath = @"Software\obnero international\SmartOffice\CurrentVersion\Settings\UISettings";
            strProgID = "";

            // first try the user hive
            keyRegSettings = Registry.CurrentUser.OpenSubKey(strSettingsKeyPath);
            if (keyRegSettings == null)
            {
                keyRegSettings = Registry.LocalMachine.OpenSubKey(strSettingsKeyPath);
            }

            if (keyRegSettings != null)
            {
                strValue = keyRegSettings.GetValue("FromMenu").ToString();
                strValue = strValue.Trim();
                if (strValue == "1")
                    b = true;

                strValue = keyRegSettings.GetValue("MenuProgID").ToString();
                strProgID = strValue.Trim();
            }

            if (keyRegSettings != null)
            {
                keyRegSettings.Close();
                keyRegSettings = null;
            }

            return b;
        }

        /// <summary>
        /// Writes the ProjectSaveStatusWindow value as "1" or "0" under the Settings key, in the
        /// user hive only. It returns true whenever it returns normally; exceptions from
        /// CreateSubKey or SetValue propagate to the caller.
        /// </summary>
        public static bool SetProjectSaveStatusWindowFlag(bool bFlagged)
        {
            bool b = false;
            RegistryKey keyRegSettings = null;
            string strSettingsKeyPath = @"Software\obnero international\SmartOffice\CurrentVersion\Settings\";

            // first try the user hive
            keyRegSettings = Registry.CurrentUser.CreateSubKey(strSettingsKeyPath);
            if (keyRegSettings != null)
            {
                long objValue = bFlagged ? 1 : 0;
                keyRegSettings.SetValue("ProjectSaveStatusWindow", objValue.ToString());
            }

            b = true;

            if (keyRegSettings != null)
            {
                keyRegSettings.Close();
                keyRegSettings = null;
            }
            return b;
        }

        /// <summary>
        /// Extracts the text after the first "ACTION:" up to the next ';' or to the end of the
        /// string. For example, in "TYPE:2;ACTION:Open;X" the marker is at 7 and the ';' at 18; the
        /// start moves to 14, so the length is 4 and the result is "Open". The result is null when
        /// the marker is absent and "" when a ';' follows it directly. The match is case-sensitive.
        /// Blank input throws.
        /// </summary>
        public static string GetActionInfoVersionRegistry(string strArguments)
        {
            string strActionInfo = null;
            int iStart = 0;
            int iEnd = 0;
            int iLength = 0;

            if (string.IsNullOrWhiteSpace(strArguments))
                throw new ArgumentNullException();

            iStart = strArguments.IndexOf("ACTION:");
            if (iStart >= 0)
            {
                // The search for ';' starts at the marker, so semicolons earlier in the string are
                // ignored.
                iEnd = strArguments.IndexOf(";", iStart);
                if (iEnd < 0)
                {
                    iEnd = strArguments.Length;
                }
                iStart = iStart + ("ACTION:").Length;
                iLength = iEnd - iStart;
                strActionInfo = strArguments.Substring(iStart, iLength);
            }

            return strActionInfo;
        }

        /// <summary>
        /// Returns the argument unchanged, or null for null or empty input; whitespace-only input
        /// is returned as it is.
        /// </summary>
        public static string GetActionInfoVersionXml(string strArguments)
        {
            string strActionInfo = null;
            if (string.IsNullOrEmpty(strArguments))
                return strActionInfo;

            strActionInfo = strArguments;
            return strActionInfo;
        }

        /// <summary>
        /// Same parsing as GetActionInfoVersionRegistry with the "TYPE:" marker;
        /// "TYPE:2;ACTION:Open" yields "2". IndexOf finds the marker inside longer words too, so
        /// "SUBTYPE:x;TYPE:y" yields "x".
        /// </summary>
        public static string GetTypeInfoVersionRegistry(string strArguments)
        {
            string strTypeInfo = null;

            if (string.IsNullOrWhiteSpace(strArguments))
                throw new ArgumentNullException();
            int iStart = strArguments.IndexOf("TYPE:");
            if (iStart >= 0)
            {
                int iEnd = strArguments.IndexOf(";", iStart);
                if (iEnd < 0)
                {
                    iEnd = strArguments.Length;
                }
                iStart = iStart + ("TYPE:").Length;
                int iLength = iEnd - iStart;
                strTypeInfo = strArguments.Substring(iStart, iLength);
            }

            return strTypeInfo;
        }

        /// <summary>
        /// Returns the argument unchanged, or null for null or empty input.
        /// </summary>
        public static string GetTypeInfoVersionXml(string strArguments)
        {
            string strTypeInfo = null;
            if (string.IsNullOrEmpty(strArguments))
                return strTypeInfo;

            strTypeInfo = strArguments;
            return strTypeInfo;
        }
        /// <summary>
        /// Throws ArgumentOutOfRangeException when length is negative or greater than the string
        /// length.
        /// </summary>
        public static string Left(string param, int length)
        {
            return param.Substring(0, length);
        }

        public static string Right(string param, int ilength)
        {
            // The start is counted back from the end: "abcdef" with 2 starts at 6 - 2 = 4 and
            // returns "ef". A length greater than the string makes the start negative and
            // Substring throws.
            int ibegin = param.Length;
            ibegin = ibegin - ilength;
            return param.Substring(ibegin, ilength);
        }

        /// <summary>
        /// startIndex is zero-based, as in Substring: Mid("abcdef", 2, 3) returns "cde".
        /// </summary>
        public static string Mid(string param, int startIndex, int length)
        {
            return param.Substring(startIndex, length);
        }
        /// <summary>
        /// Returns everything from the zero-based startIndex to the end.
        /// </summary>
        public static string Mid(string param, int startIndex)
        {
            return param.Substring(startIndex);
        }

        /// <summary>
        /// Blocks the calling thread for DELAYLONG milliseconds.
        /// </summary>
        public static void Wait()
        {
            System.Threading.Thread.Sleep(DELAYLONG);
        }

        /// <summary>
        /// Slow output data in the console window.
        /// </summary>
        /// <param name="Data">Data string</param>
        public static void SlowString(string Data)
        {
            // Uses DELAY and ends with a newline.
            SlowString(Data, true, DELAY);
        }
        public static void SlowString(string Data, bool NewLine)
        {
            SlowString(Data, NewLine, DELAY);
        }
        /// <summary>
        /// Writes one character, then sleeps, so output takes about Data.Length × Delay
        /// milliseconds; for example, 10 characters at 30 ms take about 300 ms, including a pause
        /// after the last character.
        /// </summary>
        public static void SlowString(string Data, bool NewLine, int Delay)
        {
            for (int i = 0; i < Data.Length; i++)
            {
                Console.Write(Data[i]);
                System.Threading.Thread.Sleep(Delay);
            }

            if (NewLine)
            {
                Console.WriteLine();
            }
        }

        /// <summary>
        /// Returns the ISO-8859-1 byte of the character, for example 'é' (U+00E9) gives 233.
        /// Characters above U+00FF cannot be encoded in this code page and are replaced by the
        /// encoding's fallback character '?' (63).
        /// </summary>
        public static byte Asc(char src)
        {
            byte[] retVal = Encoding.GetEncoding("iso-8859-1").GetBytes(src.ToString());
            return retVal[0];
        }
        /// <summary>
        /// Every byte 0–255 maps to the char with the same code, so Chr(233) is 'é' and Chr(Asc(c))
        /// == c for c up to U+00FF.
        /// </summary>
        public static char Chr(byte src)
        {
            char[] retVal = Encoding.GetEncoding("iso-8859-1").GetChars(new byte[] { src });

            return retVal[0];
        }

        /// <summary>
        /// Creates a component based on the ProgId
        /// </summary>
        /// <param name="strProgId">The ProgId (e.g. SOEscrow)</param>
        /// <param name="Manager">The manager object</param>
        /// <returns>The created object</returns>
        public static zalteNia.IComponentInterface CreateSOAComponent(string strProgId, zalteNia.INetManager Manager, bool envelopped=false)
        {
            // The result depends on the branch taken and can be null: when a Create step fails,
            // when the XML Type or Cpu value is not handled, or when an exception is caught.
            // Callers must check for null. The component is named only after it is built, and a
            // VB6 component is configured only after naming.
            zalteNia.IComponentInterface created = null;
            VB6Component vb6 = null;
            // Stays -1 unless the hoster process reports its id; the value is handed to
            // CleanZombie when creation fails.
            int pid = -1;

            if (string.IsNullOrWhiteSpace(strProgId))
                throw new System.ArgumentNullException("strProgId");
            if (Manager == null)
                throw new System.ArgumentNullException("Manager");

            try
            {
                // The name is reserved before anything is created, so it is unique among the
                // manager's current components. A blank name occurs only when Components is null;
                // the resulting exception is caught by the outer handler, which yields null.
                string strName = Globals.GenerateName(Manager.Components, strProgId);
                if(string.IsNullOrWhiteSpace(strName))
                    throw new System.InvalidOperationException("strName is empty");

                // determine if the objectProgID is for a .NET component or a VB6 component
                bool bIsNETComponent = Globals.IsNETComponent(strProgId);
                if (bIsNETComponent)
                {
                    Logger.Debug(string.Format("{0} is a net component", strProgId));

                    string location, classname, captiontype, type, cpu;
                    // IsNETComponent has already found the entry, so the outputs come from the
                    // same first match; the boolean result is not needed.
                    Globals.GetNETComponentInfo(strProgId, out location, out classname, out captiontype, out type, out cpu);

                    try
                    {
                        // Type is matched ignoring case; a value other than usercontrol,
                        // automation or tabwindow leaves created null.
                        if (type.ToLower() == "usercontrol")
                        {
                            Logger.Debug(string.Format("{0} is an usercontrol", strProgId));

                            created = Manager.Mainframe.AddPage(Manager, 1, 1, strProgId, default(ELSAVIO.Common.Enums.eControlType));
                        }
                        else if (type.ToLower() == "automation")
                        {
                            Logger.Debug(string.Format("{0} is an automation ({1})", strProgId, cpu));

                            cpu = cpu.ToLower();
                            // Only "x64" and "x32" are handled; any other Cpu value leaves created
                            // null.
                            if (cpu == "x64")
                            {
                                if (!envelopped)
                                {
                                    // Loads the assembly from Location into the current AppDomain
                                    // and creates ClassName there. If the object does not
                                    // implement the interface, the cast raises
                                    // InvalidCastException, which the handler below logs as a
                                    // warning. The instance is kept only when Initialize returns
                                    // true.
                                    var instance = (zalteNia.IComponentInterface)AppDomain.CurrentDomain.CreateInstanceFromAndUnwrap(location, classname);
                                    if (instance.Initialize(Manager, strProgId))
                                        created = instance;
                                }
                                else
                                {
                                    // The enveloped path starts the hoster executable from the
                                    // program path, gets its automation object by name and asks it
                                    // to create the component in that process, passing the
                                    // generated name along.
                                    ProcessStartInfo start = new ProcessStartInfo();

                                    Process p = null;
                                    start.FileName = System.IO.Path.Combine(ELSAVIO.Common.XMLUse.Current.ProgramPath, "mpNetComponentHoster.exe");
                                    p = Process.Start(start);

                                    // Waits until the hoster's message loop is idle, so that its
                                    // automation object is looked up only after startup.
                                    p.WaitForInputIdle();

                                    var typeAct = ELSAVIO.Common.CNetComFunctions.CreateActiveXExe("mpNetComponentHoster.Application") as zalteNia.INetApplicationHoster;
                                    if (typeAct != null)
                                    {
                                        // Recorded before creation, so a failure in
                                        // CreateComponentInstance can still clean up the started
                                        // process.
                                        pid = typeAct.Pid;

                                        created = typeAct.CreateComponentInstance(strProgId, strName, location, classname, Manager, true);
                                    }
                                }
                            }
                            else if (cpu == "x32")
                            {
                                zalteNia.INetSetup vSetup = Manager.DefaultSetup;

                                // The x32 case wraps the class in a pane component; when Create
                                // fails the method returns null at once, skipping naming.
                                CNetPaneComponent netcomp = new CNetPaneComponent(ref Manager, 1, 1, ELSAVIO.Common.Enums.eControlType.eComponent, classname, strProgId, "Not set");

                                if (netcomp != null)
                                {
                                    if (!netcomp.Create())
                                        return null;

                                    created = netcomp;
                                }
                                else
                                    Logger.Error("netcomp is null");
                            }
                        }
                        else if (type.ToLower() == "tabwindow")
                        {
                            zalteNia.INetSetup vSetup = Manager.DefaultSetup;

                            // Tab windows are wrapped the same way as x32 automation components,
                            // with Manager assigned again after construction.
                            CNetPaneComponent netcomp = new CNetPaneComponent(ref Manager, 1, 1, ELSAVIO.Common.Enums.eControlType.eComponent, classname, strProgId, "Not set");
                            netcomp.Manager = Manager;

                            if (!netcomp.Create())
                                return null;

                            created = netcomp;
                        }
                    }
                    catch (System.InvalidCastException invcast)
                    {
                        // created keeps whatever value it had before the cast failed, and
                        // execution continues with naming.
                        Logger.Warn("CreateSOAComponent: Can't cast interface, try to load it as COM component", invcast);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, 542, "CreateSOAComponent");
                        // With pid still -1, no hoster process was started for this call.
                        NetEnvelopHosters.CleanZombie(pid);
                    }
                }
                else
                {
                    Logger.Debug(string.Format("{0} is a vb6 component", strProgId));

                    // The VB6 path initializes with the manager and ProgID, then builds the
                    // executable; when CreateExe fails the method returns null.
                    vb6 = new VB6Component();
                    if (vb6 != null)
                    {
                        vb6.Initialize(Manager, strProgId);

                        if (!vb6.CreateExe())
                            return null;

                        created = vb6;
                    }
                }

                // Enveloped components are not renamed here, because the name was already handed
                // to the hoster.
                if (created != null && envelopped == false)
                    created.Name = strName;

                if (!bIsNETComponent)
                    if (vb6 != null)
                        vb6.Configure();
            }

            catch (Exception e)
            {
                // Any failure, including the argument checks inside this try, is logged and not
                // rethrown; the method then returns what created held.
                Logger.Error("Globals: CreateSOAComponent", e);
            }
            return created;
        }

        /// <summary>
        /// Finds the smallest N ≥ 1 for which "ProgId.N" matches no component name, ignoring case.
        /// For example, with names "X.2" and "X.1" in that order: "X.1" collides at item 2, the
        /// scan restarts, "X.2" collides at item 1, the scan restarts again, and "X.3" passes, so
        /// the result is "X.3". Returns "" for null Components or an empty ProgID. The collection
        /// is read 1-based through Item(ref object).
        /// </summary>
        public static string GenerateName(zalteNia.INetModules Components, string strProgId)
        {
            string strGeneratedName = "";
            string strCurrentName = "";
            long lastNbr = 1;
            int i = 0;
            zalteNia.IComponentInterface vCurrentObj = null;

            if (Components == null)
                return strGeneratedName;

            if (string.IsNullOrEmpty(strProgId))
                return strGeneratedName;

            strGeneratedName = strProgId + "." + lastNbr.ToString();
            // Count() is evaluated on every pass, and each collision restarts the scan, so the
            // cost can grow with the square of the component count.
            for (i = 1; i <= Components.Count(); i++)
            {
                object iGeneric = i;
                vCurrentObj = Components.Item(ref iGeneric);

                if (vCurrentObj != null)
                {
                    strCurrentName = vCurrentObj.Name;
                    if (string.Compare(strCurrentName, strGeneratedName, true) == 0)
                    {
                        lastNbr = lastNbr + 1;
                        strGeneratedName = strProgId + "." + lastNbr.ToString();
                        // Setting i to 0 lets the loop increment restart at item 1, because
                        // earlier items may match the new candidate.
                        i = 0;
                    }
                    vCurrentObj = null;
                }
            }

            return strGeneratedName;
        }



        /// <summary>
        /// Checks if value objects and property values are equal
        /// </summary>
        /// <param name="x">Left Value</param>
        /// <param name="y">Right Value</param>
        /// <param name="ignoreList">Field/property names that should not be checked</param>        
        public static bool IsEqual(object x, object y, params string[] ignoreList)
        {
            // Returns true when both are null and false when only one is. Otherwise IComparable
            // types are compared with CompareTo, and any other type is compared property by
            // property. The walk covers public readable instance properties that are not in
            // ignoreList, not marked SkipPropertyAttribute, and not named parent or setup. It
            // stops at the first difference. A property whose type is neither basic, a collection
            // by IsNetCollection, nor an object by IsNetObject is not compared.
            bool res = false;
            Type type = null;
            object leftValue = null;
            object rightValue = null;

            dynamic leftColl = null;
            dynamic rightColl = null;
            int leftCount = -1;
            int rightCount = -1;

            // == null
            if (x == null && y == null)
            {
                return true;
            }
            if (x == null && y != null || x != null && y == null)
            {
                return false;
            }

            type = x.GetType();
            if (type == null)
                return res;

            res = true;

            if (true == true)
            {
                // ignoreList entries match property names case-sensitively, and this filtering
                // happens before the type checks.
                IEnumerable<PropertyInfo> allProps = type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Where(p => p.CanRead && !ignoreList.Contains(p.Name));
                PropertyInfo[] pfilteredArray = allProps.ToArray();

                // Primitive types or implements IComparable
                if (IsComparable(type))
                {
                    // For comparable types only CompareTo decides; the property walk is skipped
                    // entirely.
                    IComparable xcomparable = x as IComparable;
                    if (xcomparable.CompareTo(y) != 0) return false;
                }
                else
                {
                    PropertyInfo[] filteredArray = Properties.GetFilteredProperties(pfilteredArray);


                    foreach (PropertyInfo p in filteredArray)
                    {
                        bool bSkip = false;
                        // Names are lowered first, so "Parent" and "SETUP" are skipped as well.
                        if (p.Name.ToLower() == "parent")
                            bSkip = true;
                        if (p.Name.ToLower() == "setup")
                            bSkip = true;

                        if (!bSkip)
                        {
                            leftValue = p.GetValue(x, null);
                            rightValue = p.GetValue(y, null);

                            if (leftValue == null && rightValue != null || leftValue != null && rightValue == null)
                            {
                                res = false;
                                break;
                            }
                            else if (leftValue == null && rightValue == null)
                            {
                                // Both null
                                continue;
                            }
                            // property returns primitive types such as int, string etc.
                            else if (IsBasicType(p.PropertyType))
                            {
                                // Basic values use the two-argument IsEqual, which applies no
                                // ignoreList.
                                if (!IsEqual(leftValue, rightValue))
                                {
                                    res = false;
                                    break;
                                }

                            }
                            // property returns more complex types such as non primitive types as for CNetLimits for example
                            else
                            {
                                // check if all collections have same number of elements
                                if (IsNetCollection(p.PropertyType))
                                {
                                    // dynamic binds Count() and Item(ref object) at run time on
                                    // whatever collection type the property returns; a type
                                    // without them raises a binder exception that propagates to
                                    // the caller.
                                    leftColl = leftValue;
                                    rightColl = rightValue;
                                    leftCount = leftColl.Count();
                                    rightCount = rightColl.Count();
                                    if (leftCount != rightCount)
                                    {
                                        res = false;
                                        break;
                                    }

                                    // check if every element in collection is equal
                                    for (int i = 0; i < leftCount; i++)
                                    {
                                        object leftElem = null;
                                        object rightElem = null;
                                        // Elements are fetched with indexes from 0 to count - 1,
                                        // passed as a boxed int.
                                        object index = i;

                                        leftElem = leftColl.Item(ref index);
                                        rightElem = rightColl.Item(ref index);

                                        // A null element on either side makes the collections
                                        // unequal, even when both elements are null.
                                        if (leftElem == null)
                                        {
                                            res = false;
                                            break;
                                        }
                                        if (rightElem == null)
                                        {
                                            res = false;
                                            break;
                                        }

                                        Type type2 = leftElem.GetType();

                                        if (IsBasicType(type2))
                                        {
                                            if (!IsEqual(leftElem, rightElem))
                                            {
                                                res = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Complex elements recurse with the same ignoreList.
                                            if (!IsEqual(leftElem, rightElem, ignoreList))
                                            {
                                                res = false;
                                                break;
                                            }
                                        }
                                    }
                                    // The inner break leaves only the element loop; this break
                                    // stops the property walk too.
                                    if (!res)
                                        break;
                                }
                                else if (IsNetObject(p.PropertyType))
                                {
                                    // Nested objects recurse with the same ignoreList, and res
                                    // takes their result directly.
                                    res = IsEqual(leftValue, rightValue, ignoreList);
                                    if (res == false)
                                    {
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            return res;
        }
        public static bool IsComparable(Type type)
        {
            // Only the non-generic IComparable counts, so a type implementing just IComparable<T>
            // is not treated as comparable.
            return type.GetInterfaces().Contains(typeof(IComparable));
        }
        public static bool IsBasicType(Type type)
        {
            // DateTime is excluded explicitly. Otherwise any IComparable, primitive or value type
            // counts, so string, enums and structs are basic and List<int> is not.
            if (type == null) return false;
            if (type == typeof(DateTime)) return false;

            return typeof(IComparable).IsAssignableFrom(type) || type.IsPrimitive || type.IsValueType;
        }

        /// <summary>
        /// Checks if the values are equal.
        /// </summary>
        public static bool IsEqual(object valueA, object valueB)
        {
            IComparable comparer = (IComparable)0;

            // Unlike the params overload, this returns false when either value is null, including
            // when both are.
            if (valueB == null || valueA == null)
                return false;

            if ((valueA == null && valueB == null) || (valueA == null && valueB != null) || (valueA != null && valueB == null))
                return false;

            Type type = valueA.GetType();
            // Enums equal as int return true at once; unequal ones fall through, and CompareTo
            // then returns false for them.
            if (type.IsEnum)
            {
                int l = (int)valueA;
                int r = (int)valueB;
                if (l == r)
                    return true;
            }

            // Both CompareTo and object.Equals must agree; for example "abc" against "abc" passes
            // both and returns true.
            comparer = valueA as IComparable;
            if (comparer != null && comparer.CompareTo(valueB) != 0)
                return false;

            if (!object.Equals(valueA, valueB))
                return false;

            return true;
        }

        /// <summary>
        /// Checks if type is a .NET object
        /// </summary>
        /// <param name="type">Type</param>        
        public static bool IsNetObject(Type type)
        {
            // Takes the second dot-separated segment of the full type name, or the only segment
            // when there is no dot, lowercases it, and returns true when it contains "cnet" or
            // "inet" and ends in 's'. For example, "zalteNia.CNetLimits" gives "cnetlimits" and
            // returns true, while "A.B.CNetX" gives "b" and returns false.
            bool res = false;
            string typeName = string.Empty;
            if (type == null)
                return res;

            typeName = type.ToString();
            if (string.IsNullOrEmpty(typeName))
                return res;

            string[] typeNameArray = typeName.Split('.');
            if (typeNameArray == null)
                return res;

            string typeNameWithout = typeNameArray[0];

            if (typeNameArray.Count() > 1)
                typeNameWithout = typeNameArray[1];

            if (string.IsNullOrEmpty(typeNameWithout))
                return res;

            typeNameWithout = typeNameWithout.ToLower();
            if ((typeNameWithout.Contains("cnet") || typeNameWithout.Contains("inet")) && typeNameWithout[typeNameWithout.Length - 1] == 's')
                res = true;

            return res;
        }

        /// <summary>
        /// Checks if the the given type is a .NET collection (array, List etc.)
        /// </summary>
        public static bool IsNetCollection(Type type)
        {
            // Applies the same name test as IsNetObject, but four names are excluded. A CNetLimits
            // property is therefore not treated as a collection by IsEqual: it reaches the
            // IsNetObject branch and is compared property by property.
            bool res = false;
            string typeName = string.Empty;
            List<string> ignoreClasses = new List<string>();
            ignoreClasses.Add("cnetlimits"); 
            ignoreClasses.Add("inetlimits");
            ignoreClasses.Add("cnetsrs");
            ignoreClasses.Add("inetsrs");
            if (type == null)
                return res;

            typeName = type.ToString();
            if (string.IsNullOrEmpty(typeName))
                return res;

            string[] typeNameArray = typeName.Split('.');
            if (typeNameArray == null)
                return res;

            string typeNameWithout = typeNameArray[0];

            if (typeNameArray.Count() > 1)
                typeNameWithout = typeNameArray[1];

            if (string.IsNullOrEmpty(typeNameWithout))
                return res;

            typeNameWithout = typeNameWithout.ToLower();
            if ((typeNameWithout.Contains("cnet") || typeNameWithout.Contains("inet")) && typeNameWithout[typeNameWithout.Length - 1] == 's')
            {
                // The excluded names are compared against the lowered segment, so the match
                // ignores case.
                if (!ignoreClasses.Contains(typeNameWithout))
                    res = true;
            }

            return res;
        }

    } //end of class Globals

    /// <summary>
    /// Marker attribute: properties that carry it are dropped by Properties.GetFilteredProperties
    /// and so are never compared by IsEqual.
    /// </summary>
    public class SkipPropertyAttribute : Attribute
    {
        public SkipPropertyAttribute()
            : base()
        {
        }
    }

    public static class Properties
    {
        public static PropertyInfo[] GetFilteredProperties(PropertyInfo[] PropertyInfos)
        {
            PropertyInfo[] pInfos = null;

            // Builds a new array of the properties that lack SkipPropertyAttribute, keeping their
            // original order; the input array is not changed.
            pInfos = PropertyInfos.Where(pi => !Attribute.IsDefined(pi, typeof(SkipPropertyAttribute))).ToArray();

            foreach (PropertyInfo p in PropertyInfos)
            {
                if (p.Name == "Level")
                {

                }
            }
            if (pInfos.Count() != PropertyInfos.Count())
            {

            }
            return pInfos;
        }
    }


} //end of root namespace
