/*
 * Reads and writes a user settings XML file whose entries are "v" elements with name and value
 * attributes, some of them grouped under "k" elements that also carry a name. The shared instance
 * from Current takes the file path from RegistryItem once. After that, the read and write helpers
 * reload the file on every call, and each write saves at once, so no settings are cached between
 * calls. Typed helpers turn the stored text into int, bool, double or float with fallbacks. The
 * many properties pair such a helper with a key and a default, and many setters also mirror the
 * value into a registry section through RegistryItem. ChangeConfigSettingsValues rebases stored
 * paths against registry locations, using a static template file to decide which entries hold
 * paths, and the nested MDOFXml class sends modal analysis settings through the same helpers on
 * Current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using Microsoft.Win32;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Its only instance state is the settings file path; every other value lives in the file or
    /// the registry. The constructor is protected, so outside code reaches the class through
    /// Current or through a derived class.
    /// </summary>
    public class XMLUse
    {
        /// <summary>
        /// OptionOpenTemplate persists this as an integer. A missing entry reads as RemoveData
        /// without a message box, because its fallback of 1 is not negative.
        /// </summary>
        public enum TemplateOpen
        {
            WithData,
            RemoveData
        };

        /// <summary>
        /// The members take their implicit values UserDefault 0, Latest 1 and UserDefined 2, and
        /// those integers are what the Option...Status setters write to the file.
        /// </summary>
        public enum Status 
        {
            UserDefault,
            Latest,
            UserDefined
        };

        /// <summary>
        /// NewProject is 0 and LatestProject is 1; OptionStartupOpenStatus stores and reads these
        /// integers.
        /// </summary>
        public enum StartupOpen
        {
            NewProject,
            LatestProject,
        };

        /// <summary>
        /// AsSpecified is 0 and Template is 1. OptionNewProjectSettings falls back to AsSpecified
        /// when the entry is missing and shows no message box.
        /// </summary>
        public enum NewProjectSettings 
        {
            AsSpecified,
            Template,
        };

        /// <summary>
        /// Only Option3DSecondAxis uses this enum. Its setter stores the integer value and its
        /// getter returns the stored text, so integers that name no member, such as 1 or 3, pass
        /// through unchecked.
        /// </summary>
        public enum eAxisCZScale 
        {
            mgZRPM = 0, 
            mgZMTime = 2, 
            mgZRecno = 4
        };

        /// <summary>
        /// The implicit values eNone 0, eMsmq 1 and eNamePipe 2 are the integers
        /// ActionInfoTransferType reads from the file; a missing entry gives eMsmq.
        /// </summary>
        public enum eActionInfoTransferType 
        { 
            eNone,
            eMsmq,
            eNamePipe,
        };

        /// <summary>
        /// Numbered like eActionInfoTransferType, but the AveragesInfoTransferType property returns
        /// eMsmq without reading any stored value.
        /// </summary>
        public enum eAveragesInfoTransferType
        {
            eNone,
            eMsmq,
            eNamePipe,
        };

        /// <summary>
        /// One pending rewrite in ChangeConfigSettingsValues. Searchfor is a placeholder looked for
        /// in the template values, and OldValue and NewValue are the literal path texts swapped in
        /// the user values.
        /// </summary>
        private class ConfigReplace
        {
            public string Searchfor { get; set; }

            public string OldValue { get; set; }

            public string NewValue { get; set; }

            /// <summary>
            /// Stores the three strings as given, without checks. An empty or null OldValue only
            /// surfaces later, when string.Replace is called with it and throws.
            /// </summary>
            public ConfigReplace(string searchfor, string ov, string nv)
            {
                Searchfor = searchfor;
                OldValue = ov;
                NewValue = nv;
            }
        }

        /// <summary>
        /// Backing field for Current; it stays null until the first access.
        /// </summary>
        private static XMLUse _current;
        public static XMLUse Current
        {
            get
            {
                // The instance is created on first access, so
                // RegistryItem.ConfigSettingsXmlPathFile is read at that moment. Later registry
                // changes only reach the instance if ConfigSettingsXmlPathFile is assigned.
                if (_current == null)
                {
                    _current = new XMLUse();
                }

                return _current;
            }
        }

        /// <summary>
        /// Every read and write helper loads or saves the file named here at call time, so
        /// assigning a new path redirects all later calls. MDOFXml and the SRA setters write
        /// through Current and therefore follow Current's path, not this instance's.
        /// </summary>
        public string ConfigSettingsXmlPathFile { get; set; }

        protected XMLUse()
        {
            // The path is copied once, with no existence check, so a missing file only shows up at
            // the first read or write.
            ConfigSettingsXmlPathFile = RegistryItem.ConfigSettingsXmlPathFile;
        }

        /// <summary>
        /// Rebases stored paths after the installation has moved. Three pairs are compared:
        /// ProgramPath against RegistryItem.BinariesPath, the HelpPath root against
        /// RegistryItem.BasePath, and the ConfigPath root against RegistryItem.CommonUserPath. Each
        /// pair that differs becomes a pending replacement. The settings file is rewritten only if
        /// at least one replacement is pending. Any exception is logged and swallowed, and since
        /// Save is the last step, a failure part way leaves the file on disk untouched.
        /// </summary>
        public void ChangeConfigSettingsValues()
        {
            // At most three replacements are queued, in the order binaries, base and common user
            // path. They are applied to the user file in that same order, so a value touched by
            // more than one of them sees the earlier result.
            List<ConfigReplace> replaceFor = new List<ConfigReplace>();

            try
            {
                // ProgramPath reads the "ProgramPath" entry with an empty fallback. A missing
                // entry therefore shows a message box and yields "", which differs from any
                // non-empty BinariesPath and queues a replacement.
                string oldValue = ProgramPath;
                string newValue = RegistryItem.BinariesPath;

                // The binaries comparison ignores case, so a path that changed only in letter case
                // queues nothing. The BasePath check sits inside this branch, so BasePath is only
                // compared when the binaries path has moved.
                if (oldValue.ToLower() != newValue.ToLower())
                {
                    // Example: a stored "C:\Prog\Bin" against the registry value "D:\Prog\Bin"
                    // queues ("<BinariesPath>", "C:\Prog\Bin", "D:\Prog\Bin"). Both paths keep
                    // their original letter case for the later replacement.
                    replaceFor.Add(new ConfigReplace("<BinariesPath>", oldValue, newValue));

                    // ReSharper disable once StringLiteralTypo
                    oldValue = OptionHelpPath.Replace(@"\Documentation\", "");
                    // OptionHelpPath with every "\Documentation\" removed, so
                    // "C:\App\Documentation\" becomes "C:\App" before it is compared with
                    // BasePath. A HelpPath without that segment is compared unchanged.
                    newValue = RegistryItem.BasePath;

                    // Unlike the other two checks, this comparison is case-sensitive, so a
                    // difference in letter case alone still queues a BasePath replacement.
                    if (oldValue != newValue)
                    {
                        replaceFor.Add(new ConfigReplace("<BasePath>", oldValue, newValue));
                    }
                }

                // ConfigPath is expected to end in "\Config\". Removing it gives the old common
                // user path, which is compared case-insensitively against the registry value.
                oldValue = ConfigPath.Replace(@"\Config\", "");
                // This check runs whether or not the binaries path moved. Example: the ConfigPath
                // "C:\Data\App\Config\" gives "C:\Data\App", which is compared with
                // CommonUserPath.
                newValue = RegistryItem.CommonUserPath;

                if (oldValue.ToLower() != newValue.ToLower())
                {
                    replaceFor.Add(new ConfigReplace("<CommonUserPath>", oldValue, newValue));
                }

                // Nothing moved, so neither XML file is loaded and nothing is written.
                if (replaceFor.Count == 0)
                {
                    return;
                }

                // Created only to obtain StaticSettingsXmlFile, the template that is loaded next.
                CNetRegistry registry = new CNetRegistry();

                // The static settings file holds the template values. Its "v" entries still carry
                // placeholders such as "<BinariesPath>", and those placeholders decide which user
                // entries are path-valued and may be rewritten.
                XDocument CNetXml = XDocument.Load(registry.StaticSettingsXmlFile);
                // Both loads happen only after at least one replacement is queued. A failure in
                // either goes to the catch below before anything has changed.
                XDocument settings = XDocument.Load(ConfigSettingsXmlPathFile);

                // ReSharper disable once PossibleNullReferenceException
                foreach (ConfigReplace configElement in replaceFor)
                {
                    // ReSharper disable once AccessToForEachVariableInClosure
                    var config = (from node in CNetXml.Descendants("v")
                                  where node.Attribute("value").Value.ToString().Contains(configElement.Searchfor)
                                  select node).ToList();

                    // The query above throws NullReferenceException if a template "v" has no value
                    // attribute, which ends the whole method in the catch. An empty result means
                    // no template entry uses this placeholder, so this replacement is skipped.
                    if (config.Count <= 0)
                    {
                        continue;
                    }

                    // Template entries and user entries are linked only by their name attribute.
                    // Every user "v" with that name is rewritten, at any depth, including entries
                    // inside "k" nodes.
                    foreach (XElement confignode in config)
                    {
                        // A template entry without a name attribute throws here. The catch then
                        // stops all remaining replacements, and nothing is saved.
                        string name = confignode.Attribute("name").Value;

                        // Names are matched ordinally and case-sensitively. A user "v" without a
                        // name attribute throws inside this query.
                        var settingsconfig = (from settingsnode in settings.Descendants("v")
                                              where settingsnode.Attribute("name").Value == name
                                              select settingsnode).ToList();

                        // If several template entries share a name, the same user entries are
                        // visited again. A second Replace changes nothing unless the rewritten
                        // text again contains OldValue, as when NewValue itself contains it. An
                        // empty OldValue, for example when ProgramPath read as empty, makes
                        // Replace throw ArgumentException at the first non-empty value; the catch
                        // logs it and nothing is saved.
                        foreach (XElement value in settingsconfig)
                        {
                            // ReSharper disable once PossibleNullReferenceException
                            string valueString = value.Attribute("value").Value;

                            // Empty values hold no path to rebase and are left untouched.
                            if (string.IsNullOrEmpty(valueString))
                            {
                                continue; 
                            }

                            // string.Replace is ordinal and case-sensitive, so only an exact-case
                            // occurrence of the old path changes. For example, with old
                            // "C:\Old\Bin" and new "D:\New\Bin", the value "C:\Old\Bin\x.dll"
                            // becomes "D:\New\Bin\x.dll", while "c:\old\bin\x.dll" stays as it is.
                            value.Attribute("value").Value = valueString.Replace(configElement.OldValue, configElement.NewValue);
                        }
                    }
                }

                // The file is saved once, after all replacements, so a partially rebased document
                // is never written.
                settings?.Save(ConfigSettingsXmlPathFile);
            }
            catch (Exception exception)
            {
                // Callers learn nothing of a failure. Any message boxes raised by the earlier path
                // reads, such as for a missing HelpPath, have already been shown by this point.
                Logging.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Loads strFile from the folder strPath. Unlike the settings readers, a missing file
        /// throws FileNotFoundException instead of falling back.
        /// </summary>
        public XDocument GetXMLDocument(string strFile, string strPath)
        {
            // Path.Combine ignores strPath when strFile is itself a rooted path, so an absolute
            // file name is used as it is.
            string xmlFile = Path.Combine(strPath, strFile);

            if (!File.Exists(xmlFile))
            {
                // The format string is passed as the exception message and the file path as the
                // file name; the "{0}" is not filled in.
                throw new FileNotFoundException("{0} not found.", xmlFile);
            }

            // Malformed XML throws XmlException to the caller. The document is not cached, so
            // every call reads the file again.
            return XDocument.Load(xmlFile);
        }

        /// <summary>
        /// Sets a "v" entry looked up by name anywhere in the document. Entries inside "k" nodes
        /// count too, so a name that exists both at the top level and inside a node yields two
        /// matches. The file is reloaded on every call and saved on every successful write. Load or
        /// save errors propagate to the caller.
        /// </summary>
        public void WriteValueToConfigSettings(string name, string value)
        {
            // Loading comes before any lookup, so a missing or malformed file throws here and
            // nothing is written.
            XDocument settings = XDocument.Load(ConfigSettingsXmlPathFile);

            // Names are compared ordinally and case-sensitively. Any "v" that lacks a name
            // attribute makes this query throw NullReferenceException.
            List<XElement> config = (from node in settings.Descendants("v")
                                           where node.Attribute("name").Value == name
                                           select node).ToList();

            // Exactly one match: its value is overwritten in place.
            if (config.Count == 1)
            {
                // Only the value attribute changes; the element keeps its position and any other
                // attributes. A single match that has no value attribute throws
                // NullReferenceException instead.
                config.First().Attribute("value").Value = value;

                settings.Save(ConfigSettingsXmlPathFile);
            }
            else if (config.Count == 0)
            {
                // A name that is not found is created as a new top-level entry. Readers that
                // search below a "k" node will not see it, but ReadValueFromConfigSettings will,
                // because it searches at any depth.
                XElement entry = new XElement("v", new XAttribute("name", name), new XAttribute("value", value));

                // The new entry becomes the last child of the root element.
                settings.Root.Add(entry);

                settings.Save(ConfigSettingsXmlPathFile);
            }
            else if (config.Count > 1)
            {
                // With two or more matches nothing is changed or saved and no exception is raised,
                // so the caller cannot tell. A following read still returns the first match's old
                // value.
                Logging.Logger.Error($"Couldn't find {name} in config-settings-file.");
            }
        }

        /// <summary>
        /// Sets a "v" entry below the "k" node named nodeName. Every "k" with that name, at any
        /// depth, is searched, but a new entry is only ever added to the first one. Errors from
        /// loading or saving propagate.
        /// </summary>
        public void WriteValueToConfigSettingsNode(string nodeName, string name, string value)
        {
            // As in the top-level writer, load errors propagate before any change is made.
            XDocument settings = XDocument.Load(ConfigSettingsXmlPathFile);

            // Node names are matched ordinally and case-sensitively; a "k" without a name
            // attribute makes the query throw.
            List<XElement> config = (from node in settings.Descendants("k")
                                     where node.Attribute("name").Value == nodeName
                                     select node).ToList();

            // Nothing below runs unless at least one "k" matched; otherwise the else branch only
            // logs, and the file stays as it was.
            if (config.Count > 0)
            {
                // Descendants, not Elements, so "v" entries in nested nodes below the "k" also
                // match.
                List<XElement> configNodes = (from node in config.Descendants("v")
                                              where node.Attribute("name").Value == name
                                              select node).ToList();

                // A "v" that sits inside two nested "k" nodes of the same name is reached through
                // both of them. It then counts twice and is handled as a duplicate.
                if (configNodes.Count == 1)
                {
                    // The single match may sit in any of the matched "k" nodes, not only the
                    // first.
                    configNodes.First().Attribute("value").Value = value;

                    settings.Save(ConfigSettingsXmlPathFile);
                }
                else if (configNodes.Count == 0)
                {
                    XElement entry = new XElement("v", new XAttribute("name", name), new XAttribute("value", value));

                    // The first matching "k" node receives the new entry.
                    config.First().Add(entry);

                    // The file is saved here only when the entry was added. The registry mirror in
                    // the calling setters runs whether or not this happened.
                    settings.Save(ConfigSettingsXmlPathFile);
                }
                else if (configNodes.Count > 1)
                {
                    // Duplicates leave the file untouched, and the caller still returns normally.
                    Logging.Logger.Error($"Duplicate entry {name} found in config-settings-file.");
                }
            }
            else
            {
                // A missing node is never created, so the value is lost. Setters that also write
                // the registry still do so afterwards, which leaves the file and the registry
                // holding different values.
                Logging.Logger.Error($"Couldn't find {name} in config-settings-file.");
            }
        }

        /// <summary>
        /// Returns the value of the first "v" with this name at any depth, or the fallback. An
        /// empty fallback marks the entry as required: a missing entry then raises a message box,
        /// whereas a non-empty fallback only logs at info level. Any exception, such as a missing
        /// file, malformed XML or a "v" without a name attribute, is logged and yields the
        /// fallback. The file is reloaded on every call, so values written by other code or
        /// processes are seen at once.
        /// </summary>
        public string ReadValueFromConfigSettings(string name, string fallback = "")
        {
            try
            {
                // The file is loaded inside the try, so a missing or malformed file is logged and
                // yields the fallback instead of throwing.
                List<XElement> config = (from node in XDocument.Load(ConfigSettingsXmlPathFile).Descendants("v")
                                         where node.Attribute("name").Value == name
                                         select node).ToList();

                if (config.Count == 0)
                {
                    // Only an empty string counts as required. A null fallback takes the info
                    // branch, and null is returned.
                    if (fallback == string.Empty)
                    {
                        Logging.Logger.ErrorWithMessageBox("Problem reading file: " + ConfigSettingsXmlPathFile + ". \"" + name + "\" could not be found.");
                    }
                    else
                    {
                        // The empty Text calls put blank lines around the info message in the log.
                        Logging.Logger.Text("");
                        Logging.Logger.Info("Problem reading file: " + ConfigSettingsXmlPathFile + ". \"" + name + "\" could not be found. Using fallback value: " + fallback);
                        Logging.Logger.Text("");
                    }

                    // The caller's fallback text is returned as it is, without being parsed or
                    // checked.
                    return fallback;
                }

                // Duplicates are only logged. The first entry in document order still wins.
                if (config.Count > 1)
                {
                    Logging.Logger.Error($"Double entry - please use different methode for this name {name} (develop)");
                }

                // ReSharper disable once PossibleNullReferenceException
                return config.First().Attribute("value").Value;
            }
            catch (Exception exception)
            {
                // This path shows no message box, even when the fallback is empty, so a required
                // entry in a broken file leaves only a log line.
                Logging.Logger.Error(exception);
            }

            // Reached only after an exception; every other path returns inside the try.
            return fallback;
        }

        /// <summary>
        /// Returns the first "v" named name found below any "k" named nodeName. A missing node
        /// always shows a message box, even when a fallback is given. A missing key inside an
        /// existing node is only logged. Exceptions show a message box suggesting the file be
        /// renamed, and then return the fallback.
        /// </summary>
        public string ReadValueFromConfigSettingsNode(string nodeName, string name, string fallback = "")
        {
            try
            {
                // Node names are compared ordinally and case-sensitively, so "acquisition" does
                // not find an "Acquisition" node.
                List<XElement> config = (from node in XDocument.Load(ConfigSettingsXmlPathFile).Descendants("k")
                                         where node.Attribute("name").Value == nodeName
                                         select node).ToList();

                if (config.Count == 0)
                {
                    // The message box appears whatever the fallback is, so a getter that has a
                    // default still prompts the user when its node is absent.
                    Logging.Logger.ErrorWithMessageBox("Problem reading file: " + ConfigSettingsXmlPathFile + ". \"" + nodeName + "\" could not be found.");
                    return fallback;
                }

                // Searches below every matched node, including nested ones.
                List<XElement> configNodes = (from node in config.Descendants("v")
                                              where node.Attribute("name").Value == name
                                              select node).ToList();

                if (configNodes.Count > 0)
                {
                    // The first match in document order wins; duplicates are not reported here,
                    // unlike in ReadValueFromConfigSettings. An empty stored value is returned as
                    // "" rather than the fallback, so the typed readers then fail to parse it and
                    // log an error.
                    return configNodes.First().Attribute("value").Value;
                }
                
                // Unlike the top-level reader, a missing key inside an existing node never shows a
                // message box, even when the fallback is empty.
                Logging.Logger.Error("Problem reading file: " + ConfigSettingsXmlPathFile + ". \"" + nodeName + " - " + name + "\" could not be found.");

                return fallback;
            }
            catch (Exception exception)
            {
                // Any exception, including a missing file, raises this message box before the
                // exception itself is logged.
                Logging.Logger.ErrorWithMessageBox("Problem reading file: " + ConfigSettingsXmlPathFile + ". Try renaming the file and restart Example Analyzer.");

                Logging.Logger.Error(exception);

            }

            return fallback;
        }

        /// <summary>
        /// the function "IfEntryExists" checks if an entry exists in the config file
        /// </summary>
        public bool IfEntryExists(string nodeAsString, string key)
        {
            // A missing file returns false with no log line and no message box, so the Logging
            // getters fall back silently.
            if (!File.Exists(ConfigSettingsXmlPathFile))
            {
                return false;
            }

            // Load errors on an existing but malformed file are not caught here. They reach the
            // caller, for example the Logging getters.
            XDocument xDocument = XDocument.Load(ConfigSettingsXmlPathFile);
            // Finds the first element at any depth below the root whose name attribute equals
            // nodeAsString, whatever its tag ("k" or "v").
            XElement document = GetElementsByName(xDocument.Elements().First(), nodeAsString).ToList().FirstOrDefault();

            // The key must be found below that element; an equally named entry elsewhere does not
            // count.
            return (document != null) && (GetElementsByName(document, key).FirstOrDefault() != null);
        }

        /// <summary>
        /// the function "GetElementsByName" retrieves all elements containing certain keyword name
        /// </summary>
        private IEnumerable<XElement> GetElementsByName(XElement document, string name)
        {
            // Walks the tree depth-first in document order. It only descends into elements that
            // carry a name attribute and do not match themselves, so children of an unnamed
            // element are never visited. Example: in <root><g><k name="General"/></g></root> the
            // "General" node is not found, because g has no name.
            foreach (XElement element in document.Elements())
            {
                // Attributes other than "name" are skipped. Only LocalName is compared, so the
                // attribute's namespace is ignored.
                foreach (XAttribute xAttribute in element.Attributes())
                {
                    if (!xAttribute.Name.LocalName.Equals("name"))
                    {
                        continue;
                    }

                    // The value is compared ordinally and case-sensitively.
                    if (xAttribute.Value.Equals(name))
                    {
                        // A matching element is yielded without searching below it, so a
                        // same-named element nested inside a match is not returned.
                        yield return element;
                        // Only the first "name" attribute of an element is considered, which is
                        // harmless since XML forbids duplicate attribute names.
                        break;
                    }

                    // Recursion happens only when the name differs. The nested iterators are lazy,
                    // so a caller that takes FirstOrDefault stops the walk at the first hit.
                    foreach (var xElement in GetElementsByName(element, name))
                    {
                        yield return xElement;
                    }

                    // Ends the attribute loop once the name attribute has been handled.
                    break;
                }
            }
        }

        #region Build Number
        /// <summary>
        /// Both version values live as "v" entries in the "CurrentVersion" node. The setter only
        /// logs if that node is missing.
        /// </summary>
        public string BuildNumber
        {
            get
            {
                return ReadValueFromConfigSettingsNode("CurrentVersion", "BuildNumber", "5.0.0.0");
            }

            set
            {
                WriteValueToConfigSettingsNode("CurrentVersion", "BuildNumber", value);
            }
        }
        #endregion 

        #region CurrentVersion
        /// <summary>
        /// Read from the entry named CurrentVersion inside the node of the same name, next to
        /// BuildNumber.
        /// </summary>
        public string CurrentVersion
        {
            get
            {
                return ReadValueFromConfigSettingsNode("CurrentVersion", "CurrentVersion", "5.0.0");
            }

            set
            {
                WriteValueToConfigSettingsNode("CurrentVersion", "CurrentVersion", value);
            }
        }
        #endregion 

        #region config settings app xml reader

        /// <summary>
        /// A negative fallback is turned into an empty fallback, which marks the entry as required,
        /// so a missing entry shows a message box. In that case the empty string fails to parse and
        /// the negative fallback itself is returned. For example, a missing entry read with -1
        /// gives a message box, an error log and -1. A fallback of 0 or more is passed on as its
        /// decimal text, so a missing entry returns it quietly.
        /// </summary>
        private int ReadEntryAsInt(string name, int nFallback = -1)
        {
            string valueString = ReadValueFromConfigSettings(name, nFallback < 0 ? "" : nFallback.ToString());

            // int.TryParse uses the current culture with integer style: surrounding white space
            // and a leading sign are accepted. So " 7 " gives 7, while "7.0" and "1,000" fail and
            // fall through.
            if (int.TryParse(valueString, out var nValue))
            {
                return nValue;
            }

            // Also reached for an entry that exists but holds empty or non-numeric text. nFallback
            // is then returned even when it is negative.
            Logging.Logger.Error($"Couldn't parse entry: {name}.");
            return nFallback;
        }

        /// <summary>
        /// Same rule as ReadEntryAsInt for the fallback, but the entry is read from below a "k"
        /// node.
        /// </summary>
        private int ReadNodeEntryAsInt(string nodeName, string name, int nFallback = -1)
        {
            // For the node reader the empty fallback adds no message box, because that reader
            // shows one only when the node is missing, whatever the fallback. A missing key with a
            // negative nFallback therefore gives an error log, a failed parse and nFallback.
            string valueString = ReadValueFromConfigSettingsNode(nodeName, name, nFallback < 0 ? "" : nFallback.ToString());

            if (int.TryParse(valueString, out var value))
            {
                return value;
            }

            // Values stored as the literal "false" or "true" (exact lower case) are converted in
            // place to "0" and "1", so the file is migrated on first read. Other spellings such as
            // "True" are not converted and yield the fallback.
            if (valueString == "false")
            {
                // The migration write goes through the node writer, so it needs the node to exist
                // and the entry to be unique. Bool setters that use XmlConvert write exactly these
                // lower-case words, so such an entry that is later read as an int is converted
                // here.
                WriteValueToConfigSettingsNode(nodeName, name, "0");
                return 0;
            }
            
            if (valueString == "true")
            {
                WriteValueToConfigSettingsNode(nodeName, name, "1");
                return 1;
            }

            // Reached for any other text, including "True" and empty values.
            Logging.Logger.Error($"Couldn't parse entry: {name}.");
            return nFallback;
        }

        /// <summary>
        /// Accepts "true" and "false" in any letter case, which is what bool.TryParse and
        /// XmlConvert.ToString produce. It also accepts integers, where only 1 counts as true: "2"
        /// and "-1" both read as false. The fallback is passed as "True" or "False", which parses
        /// back to itself when the entry is missing.
        /// </summary>
        private bool ReadEntryAsBool(string name, bool bFallback)
        {
            // bFallback.ToString() is never empty, so a missing top-level entry is only logged at
            // info level and never raises a message box.
            string strValue = ReadValueFromConfigSettings(name, bFallback.ToString());

            // bool.TryParse ignores letter case and surrounding white space, so "TRUE" and " false
            // " both parse.
            if (bool.TryParse(strValue, out var bValue))
            {
                return bValue;
            }

            if (int.TryParse(strValue, out var value))
            {
                return value == 1;
            }

            // Any other text, such as "yes" or an empty value, logs and returns bFallback.
            Logging.Logger.Error($"Couldn't parse entry: {name}.");
            return bFallback;
        }

        /// <summary>
        /// Same parsing rules as ReadEntryAsBool, applied to an entry below a "k" node.
        /// </summary>
        private bool ReadNodeEntryAsBool(string nodeName, string name, bool bFallback)
        {
            // The fallback does not affect message boxes here: a missing node still shows one, and
            // a missing key is only logged.
            string strValue = ReadValueFromConfigSettingsNode(nodeName, name, bFallback.ToString());

            if (bool.TryParse(strValue, out var bValue))
            {
                return bValue;
            }

            if (int.TryParse(strValue, out var value))
            {
                return value == 1;
            }

            Logging.Logger.Error($"Couldn't parse entry: {name}.");
            return bFallback;
        }

        /// <summary>
        /// Parses with the invariant culture, so the decimal separator is always '.'.
        /// NumberStyles.Any also allows thousands separators, so a stored "1,5" reads as 15, not
        /// 1.5. The fallback is formatted invariantly so it survives the round trip.
        /// </summary>
        private double ReadNodeEntryAsDouble(string nodeName, string name, double fallback)
        {
            // Example: the fallback 62.5 is passed as "62.5" on every locale and parses back to
            // 62.5 when the entry is missing.
            string entry = ReadValueFromConfigSettingsNode(nodeName, name, fallback.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // NumberStyles.Any also accepts exponents and parentheses, so "1e-3" reads as 0.001
            // and "(5)" as -5.
            if (double.TryParse(entry, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var value))
            {
                return value;
            }

            // Empty or other unparsable text logs and returns the numeric fallback.
            Logging.Logger.Error($"Couldn't parse entry: {name}.");
            return fallback;
        }

        /// <summary>
        /// Same parsing rules as ReadNodeEntryAsDouble, returning a float.
        /// </summary>
        private float ReadNodeEntryAsFloat(string nodeName, string name, float fallback)
        {
            // The same invariant round trip as for doubles; 0.1f, for example, is passed as "0.1".
            string entry = ReadValueFromConfigSettingsNode(nodeName, name, fallback.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // The same NumberStyles.Any and invariant culture as the double reader, so the same
            // stored text is accepted by both.
            if (float.TryParse(entry, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var value))
            {
                return value;
            }
            
            Logging.Logger.Error($"Couldn't parse entry: {name}.");
            return fallback;
        }

        #endregion

        #region Options in Extras --> Settings
        public int OptionNumRecentFiles
        {
            // The fallback 5 is not negative, so a missing entry quietly returns 5 without a
            // message box.
            get { return ReadEntryAsInt("NumRecentFiles", 5); }
            // Each Option setter of this kind writes the config file first and then mirrors the
            // same text into the registry. A write failure in the file throws before the registry
            // is touched.
            set 
            { 
                // XmlConvert.ToString formats the integer invariantly, so -1, for example, is
                // always written as "-1" whatever the user's culture.
                WriteValueToConfigSettings("NumRecentFiles", XmlConvert.ToString(value)); 
                RegistryItem.SetOptionsToReg("NumRecentFiles", XmlConvert.ToString(value)); 
            }
        }

        public bool OptionAutoDelete
        {
            // A missing entry gives false. The setter stores the lower-case words "true" or
            // "false", which the bool reader accepts.
            get { return ReadEntryAsBool("AutoDelete", false); }
            set 
            { 
                WriteValueToConfigSettings("AutoDelete", XmlConvert.ToString(value)); 
                RegistryItem.SetOptionsToReg("AutoDelete", XmlConvert.ToString(value)); 
            }
        }

        public int OptionNumKeptBackupFiles
        {
            get { return ReadEntryAsInt("NumKeptBackupFiles", 5); }
            set 
            { 
                WriteValueToConfigSettings("NumKeptBackupFiles", XmlConvert.ToString(value)); 
                RegistryItem.SetOptionsToReg("NumKeptBackupFiles", XmlConvert.ToString(value));
            }
        }

        public bool OptionShowToolbarLabels
        {
            // Defaults to true when the entry is missing.
            get { return ReadEntryAsBool("ShowToolbarLabels", true); }
            set 
            { 
                WriteValueToConfigSettings("ShowToolbarLabels", XmlConvert.ToString(value)); 
                RegistryItem.SetOptionsToReg("ShowToolbarLabels", XmlConvert.ToString(value)); 
            }
        }

        /// <summary>
        /// Get the saved iconSize for main toolbar icons
        /// </summary>
        public string OptionIconSizeToolbars
        {
            // No fallback is given, so a missing entry shows a message box and returns "". The
            // setter writes the text unchanged and does not touch the registry.
            get { return ReadValueFromConfigSettings("IconSizeToolbars"); }
            set { WriteValueToConfigSettings("IconSizeToolbars", value); }
        }

        /// <summary>
        /// Get the saved iconSize for acqbar icons
        /// </summary>
        public string OptionIconSizeAcqToolbars
        {
            // The same required-entry behaviour as the main toolbar size, under its own key.
            get { return ReadValueFromConfigSettings("IconSizeAcqToolbars"); }
            set { WriteValueToConfigSettings("IconSizeAcqToolbars", value); }
        }

        /// <summary>
        /// Read-only. ChangeConfigSettingsValues derives the old base path from this value.
        /// </summary>
        public string OptionHelpPath
        {
            get { return ReadValueFromConfigSettings("HelpPath"); }
        }

        public bool OptionShowDialogConvert
        {
            get { return ReadEntryAsBool("ShowDialogConvert", true); }
            // Kept only in the file; unlike its neighbouring options, this setter writes no
            // registry value.
            set { WriteValueToConfigSettings("ShowDialogConvert", XmlConvert.ToString(value)); }
        }

        /// <summary>
        /// the option "OptionAlwaysCleanDBOnSave" used to clean the DB (Vacuum) every time before saving the workspace. The cleaning option makes the saving process much slower, therefore the option was introduced.
        /// </summary>
        public bool OptionAlwaysCleanDBOnSave
        {
            // Defaults to true when the entry is missing. The setter mirrors the value into the
            // options registry section.
            get { return ReadEntryAsBool("AlwaysCleanDBOnSave", true); }
            set 
            { 
                WriteValueToConfigSettings("AlwaysCleanDBOnSave", XmlConvert.ToString(value)); 
                RegistryItem.SetOptionsToReg("AlwaysCleanDBOnSave", XmlConvert.ToString(value)); 
            }
        }

        public bool OptionTachoDisplayStyleDigital
        {
            get { return ReadEntryAsBool("TachoDisplayStyleDigital", true); }
            // A file-only setting, like the orientation below.
            set { WriteValueToConfigSettings("TachoDisplayStyleDigital", XmlConvert.ToString(value)); }
        }

        public bool OptionTachoDisplayOrientationVertical
        {
            get { return ReadEntryAsBool("TachoDisplayOrientationVertical", true); }
            set { WriteValueToConfigSettings("TachoDisplayOrientationVertical", XmlConvert.ToString(value)); }
        }

        /// <summary>
        /// The option ProcessesDPIAware is responsible for setting the DPIAware flag at the specific soa processes
        /// </summary>
        public bool ProcessesDPIAware
        {
            // Defaults to true. The setter writes both the file and the options registry section.
            get { return ReadEntryAsBool("ProcessesDPIAware", true); }
            set 
            { 
                WriteValueToConfigSettings("ProcessesDPIAware", XmlConvert.ToString(value)); 
                RegistryItem.SetOptionsToReg("ProcessesDPIAware", XmlConvert.ToString(value)); 
            }
        }

        public int OptionHideBrowserDuringAcquisition
        {
            // Read from the Acquisition node as an integer; on this read ReadNodeEntryAsInt
            // converts a stored "true" or "false" to "1" or "0".
            get { return ReadNodeEntryAsInt("Acquisition", "HideBrowserDuringAcquisition", 0); }
            set
            {
                // If the Acquisition node is missing, this write only logs, but the registry call
                // on the next line still runs.
                WriteValueToConfigSettingsNode("Acquisition", "HideBrowserDuringAcquisition", XmlConvert.ToString(value));
                RegistryItem.SetAcquisitionToReg("HideBrowserDuringAcquisition", XmlConvert.ToString(value));
            }
        }

        public string OptionICPSettlingTime
        {
            // Kept as text; the default "3" is not parsed.
            get { return ReadValueFromConfigSettingsNode("Acquisition", "ICPSettlingTime", "3"); }
            // The same value is written to both the Acquisition and the VibPilot node, and to both
            // registry sections. The getter reads only the Acquisition entry.
            set
            {
                WriteValueToConfigSettingsNode("Acquisition", "ICPSettlingTime", value);
                RegistryItem.SetAcquisitionToReg("ICPSettlingTime", value);
                // ReSharper disable once StringLiteralTypo
                WriteValueToConfigSettingsNode("VibPilot", "ICPSettlingTime", value);
                // ReSharper disable once StringLiteralTypo
                RegistryItem.SetVibPilotToReg("ICPSettlingTime", value);
            }
        }

        public int OptionDummyChannelCount
        {
            get
            {
                // Both a missing entry and a stored negative count give 16.
                const int nFallback = 16;
                int nValue = ReadEntryAsInt("DEF_DUMMY_CHANCOUNT", nFallback);
                return nValue < 0 ? nFallback : nValue;
            }

            set 
            { 
                // The setter accepts any integer, including negatives, which the getter then maps
                // back to 16.
                WriteValueToConfigSettings("DEF_DUMMY_CHANCOUNT", XmlConvert.ToString(value)); 
                RegistryItem.SetVXIToReg("DEF_DUMMY_CHANCOUNT", XmlConvert.ToString(value)); 
            }
        }

        public int OptionDummySourceChannelCount
        {
            get
            {
                // Both a missing entry and a stored negative count give 4.
                const int nFallback = 4;
                int nValue = ReadEntryAsInt("DEF_DUMMY_SOURCECHANCOUNT", nFallback);
                return nValue < 0 ? nFallback : nValue;
            }
            set 
            { 
                // As with the main channel count, a negative value written here reads back as the
                // fallback 4.
                WriteValueToConfigSettings("DEF_DUMMY_SOURCECHANCOUNT", XmlConvert.ToString(value)); 
                RegistryItem.SetVXIToReg("DEF_DUMMY_SOURCECHANCOUNT", XmlConvert.ToString(value)); 
            }
        }

        public int OptionDummyTachoChannelCount
        {
            get
            {
                // Both a missing entry and a stored negative count give 4.
                const int nFallback = 4;
                int nValue = ReadEntryAsInt("DEF_DUMMY_TACHOCHANCOUNT", nFallback);
                return nValue < 0 ? nFallback : nValue;
            }
            set 
            {
                WriteValueToConfigSettings("DEF_DUMMY_TACHOCHANCOUNT", XmlConvert.ToString(value)); 
                RegistryItem.SetVXIToReg("DEF_DUMMY_TACHOCHANCOUNT", XmlConvert.ToString(value)); 
            }
        }

        public int OptionDummyDigitalChannelCount
        {
            get
            {
                // Both a missing entry and a stored negative count give 8.
                const int nFallback = 8;
                int nValue = ReadEntryAsInt("DEF_DUMMY_DIGITALCHANCOUNT", nFallback);
                return nValue < 0 ? nFallback : nValue;
            }

            set 
            { 
                WriteValueToConfigSettings("DEF_DUMMY_DIGITALCHANCOUNT", XmlConvert.ToString(value)); 
                RegistryItem.SetVXIToReg("DEF_DUMMY_DIGITALCHANCOUNT", XmlConvert.ToString(value)); 
            }
        }

        public string OptionImpactAcquisitionTime
        {
            // Kept as a string with the default "0"; the registry copy receives the same text.
            get { return ReadValueFromConfigSettings("ImpactAcquisitionTime", "0"); }
            set
            {
                WriteValueToConfigSettings("ImpactAcquisitionTime", value);
                RegistryItem.SetAcquisitionToReg("ImpactAcquisitionTime", value.ToString());
            }
        }

        public bool OptionAutoCreateRecorderOverviewFile
        {
            // Stored in the Throughput node of the file but mirrored into the acquisition section
            // of the registry.
            get { return ReadNodeEntryAsBool("Throughput", "AutoCreateRecorderOverviewFile", true); }
            set
            {
                WriteValueToConfigSettingsNode("Throughput", "AutoCreateRecorderOverviewFile", XmlConvert.ToString(value));
                RegistryItem.SetAcquisitionToReg("AutoCreateRecorderOverviewFile", XmlConvert.ToString(value));
            }
        }

        public int OptionUseLeadingTimeStampForNewWorkspace
        {
            // Defaults to 1 when the Acquisition node has no such entry; a missing node still
            // shows a message box.
            get { return ReadNodeEntryAsInt("Acquisition", "UseLeadingTimeStampForNewWorkspace", 1); }
            set
            {
                WriteValueToConfigSettingsNode("Acquisition", "UseLeadingTimeStampForNewWorkspace", XmlConvert.ToString(value));
                RegistryItem.SetAcquisitionToReg("UseLeadingTimeStampForNewWorkspace", XmlConvert.ToString(value));
            }
        }

        public int OptionUseLeadingTimeStamp
        {
            get { return ReadNodeEntryAsInt("Acquisition", "UseLeadingTimeStamp", 1); }
            set
            {
                WriteValueToConfigSettingsNode("Acquisition", "UseLeadingTimeStamp", XmlConvert.ToString(value));
                RegistryItem.SetAcquisitionToReg("UseLeadingTimeStamp", XmlConvert.ToString(value));
            }
        }

        public string OptionSpectrumUsefullBandwidth
        {
            // The text is stored as given, with no numeric check.
            get { return ReadValueFromConfigSettings("SpectrumUsefullBandwidth", "0"); }
            set
            {
                WriteValueToConfigSettings("SpectrumUsefullBandwidth", value);
                RegistryItem.SetComputationToReg("SpectrumUsefullBandwidth", value.ToString());
            }
        } 

        /// <summary>
        /// Represents if the time-stamp should be used as master. 0 = Sample-counter | 1 = TimeStamp
        /// </summary>
        public int OptionUseTimeAsMaster
        {
            // Any stored integer is returned as it is, not only 0 or 1.
            get { return ReadEntryAsInt("TimeAsMaster", 1); }
            // Mirrored into the processing settings registry section.
            set { WriteValueToConfigSettings("TimeAsMaster", XmlConvert.ToString(value)); RegistryItem.SetProcessingSettingsToReg("TimeAsMaster", XmlConvert.ToString(value)); }
        }

        /// <summary>
        /// Used to set start modulo for NI scan listings when necessary (currently only in WirelessHarness)
        /// </summary>
        public string OptionFrontEndInit
        {
            // An explicit empty fallback behaves like none: a missing entry shows a message box
            // and returns "".
            get { return ReadValueFromConfigSettings("FrontEndInit", ""); }
            set { WriteValueToConfigSettings("FrontEndInit", value); RegistryItem.SetVXIToReg("FrontEndInit", value); }
        }
        #endregion

        #region comunication
        public eActionInfoTransferType ActionInfoTransferType
        {
            // The stored integer is cast without range checking, so a value outside 0 to 2 becomes
            // an undefined enum value.
            get { return (eActionInfoTransferType)ReadEntryAsInt("ActionInfoTransferType", (int)eActionInfoTransferType.eMsmq); }
        }

        public eAveragesInfoTransferType AveragesInfoTransferType
        {
            // This getter never consults the settings file.
            get { return eAveragesInfoTransferType.eMsmq; }
        } 
        #endregion

        #region Button Acqusition
        public bool SourcesControllerPanelVisible
        {
            // Reads a "v" with this name anywhere in the file, including the entry that the setter
            // places in the Acquisition node. The panel counts as visible only when the stored
            // value is exactly 1.
            get { return ReadEntryAsInt("SourcesControllerPanelVisible", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "SourcesControllerPanelVisible", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("SourcesControllerPanelVisible", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool DigitalsControllerPanelVisible
        {
            // Like SourcesControllerPanelVisible, the setter writes below the Acquisition node
            // while the getter searches the whole file, so a same-named entry earlier in the file
            // would be read instead.
            get { return ReadEntryAsInt("DigitalsControllerPanelVisible", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "DigitalsControllerPanelVisible", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("DigitalsControllerPanelVisible", XmlConvert.ToString(value ? 1 : 0)); }
        }
        
        public bool SequencingControllerPanelVisible
        {
            get { return ReadEntryAsInt("SequencingControllerPanelVisible", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "SequencingControllerPanelVisible", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("SequencingControllerPanelVisible", XmlConvert.ToString(value ? 1 : 0)); }
        }

        /// <summary>
        /// Every button flag here shares one rule: it is written as 1 or 0 under Acquisition, read
        /// from anywhere, and true only for 1. Unparsable text, even "false", makes ReadEntryAsInt
        /// return its fallback 1, which reads as true.
        /// </summary>
        public bool ThroughputButtonUserChecked
        {
            get { return ReadEntryAsInt("ThroughputButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "ThroughputButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("ThroughputButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool TriggeringButtonUserChecked
        {
            get { return ReadEntryAsInt("TriggeringButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "TriggeringButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("TriggeringButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool SequencingButtonUserChecked
        {
            get { return ReadEntryAsInt("SequencingButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "SequencingButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("SequencingButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool RotateButtonUserChecked
        {
            get { return ReadEntryAsInt("RotateButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "RotateButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("RotateButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool PointInfoButtonUserChecked
        {
            get { return ReadEntryAsInt("PointInfoButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "PointInfoButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("PointInfoButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool OverloadButtonUserChecked
        {
            get { return ReadEntryAsInt("OverloadButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "OverloadButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("OverloadButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool SourceButtonUserChecked
        {
            get { return ReadEntryAsInt("SourceButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "SourceButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("SourceButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool DigitalsButtonUserChecked
        {
            get { return ReadEntryAsInt("DigitalsButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "DigitalsButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("DigitalsButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool NodesInfoButtonUserChecked
        {
            get { return ReadEntryAsInt("NodesInfoButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "NodesInfoButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("NodesInfoButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        #endregion

        #region VibPilot

        public string OptionBridgeInputModeSensitivityReferenceValue
        {
            // A node reader with the text default "0"; the value is not parsed here.
            get { return ReadValueFromConfigSettingsNode("VibPilot", "BridgeInputModeSensitivityReferenceValue", "0"); }
            set
            {
                WriteValueToConfigSettingsNode("VibPilot", "BridgeInputModeSensitivityReferenceValue", value);
                RegistryItem.SetVibPilotToReg("BridgeInputModeSensitivityReferenceValue", value);
            }
        }

        public string OptionBridgeInputModeExcitationVoltageAdjustment
        {
            // The default "1" is returned as text.
            get { return ReadValueFromConfigSettingsNode("VibPilot", "BridgeInputModeExcitationVoltageAdjustment", "1"); }
            set
            {
                WriteValueToConfigSettingsNode("VibPilot", "BridgeInputModeExcitationVoltageAdjustment", value);
                RegistryItem.SetVibPilotToReg("BridgeInputModeExcitationVoltageAdjustment", value);
            }
        }

        public int OptionStartRecordingOnDigitalInput
        {
            // Read from any "v" with this name anywhere in the file, with the default 0, while the
            // registry mirror goes to the VibPilot section.
            get { return ReadEntryAsInt("StartRecordingOnDigitalInput", 0); }
            // ReSharper disable once StringLiteralTypo
            set { WriteValueToConfigSettings("StartRecordingOnDigitalInput", XmlConvert.ToString(value)); RegistryItem.SetVibPilotToReg("StartRecordingOnDigitalInput", XmlConvert.ToString(value)); }
        }

        public string OptionFanSpeed
        {
            get { return ReadValueFromConfigSettings("FanSpeed", ""); }
            set 
            {
                WriteValueToConfigSettings("FanSpeed", value); 
                RegistryItem.SetVibPilotToReg("FanSpeed", value);
            }
        }
        #endregion

        #region Logging
        public string OptionLoggingGeneral
        {
            get
            {
                const string defaultLogLevel = "Info";

                // When the General node has no Logging entry, "Info" is returned without reading
                // the file a second time and without a message box.
                if (!IfEntryExists("General", "Logging"))
                {
                    // Returned without calling the node reader, so no message box and no error log
                    // appear when logging is not configured.
                    return defaultLogLevel;
                }

                // The fallback only matters when the entry disappears between the existence check
                // and this second load, or when that load fails.
                return ReadValueFromConfigSettingsNode("General", "Logging", defaultLogLevel);
            }

            set
            {
                WriteValueToConfigSettingsNode("General", "Logging", value);
                // Written to the acquisition registry section under the name Logging, the same
                // value the Acquisition logging setter writes. Whichever of the two setters runs
                // last decides the registry value.
                RegistryItem.SetAcquisitionToReg("Logging", value);
            }
        }

        public string OptionLoggingAcquisition
        {
            get 
            {
                const string defaultLogLevel = "Info";

                // The existence check is made against General/Logging, whatever node is read
                // afterwards.
                if (!IfEntryExists("General", "Logging"))
                {
                    return defaultLogLevel;
                }

                // If General/Logging exists but the Acquisition node or key does not, the node
                // reader runs with its usual message box or error log.
                return ReadValueFromConfigSettingsNode("Acquisition", "Logging", defaultLogLevel);
            }

            set
            {
                WriteValueToConfigSettingsNode("Acquisition", "Logging", value);
                RegistryItem.SetAcquisitionToReg("Logging", value);
            }
        }

        public string OptionLoggingComputation
        {
            get 
            {
                const string defaultLogLevel = "Info";

                if (!IfEntryExists("General", "Logging"))
                {
                    return defaultLogLevel;
                }

                // The same gate on General/Logging; the value itself comes from the Computation
                // node.
                return ReadValueFromConfigSettingsNode("Computation", "Logging", defaultLogLevel);
            }

            set
            {
                WriteValueToConfigSettingsNode("Computation", "Logging", value);
                // Unlike the other two logging setters, this one is mirrored into the computation
                // registry section.
                RegistryItem.SetComputationToReg("Logging", value);
            }
        }
        #endregion  Logging

        #region Eingabe in Extras --> Settings

        /// <summary>
        /// gets the layout status which is supposed to be loaded at startup
        /// </summary>
        /// 
        /// <returns>loaded layout status</returns>
        public Status OptionNewProjectStatus
        {
            // A missing or non-numeric entry yields -1, which is not a defined Status member. The
            // same holds for the other Status and StartupOpen getters below, which also show a
            // message box in that case because the fallback is negative. Enum values are stored as
            // integers, so reordering the enum members would change the meaning of existing files.
            get { return (Status)ReadEntryAsInt("NewProjectStatus", -1); }
            // Convert.ToInt32 turns the enum into its number, so UserDefined, for example, is
            // written as "2".
            set { WriteValueToConfigSettings("NewProjectStatus", XmlConvert.ToString(Convert.ToInt32(value))); }
        }

        public string OptionNewProjectPath
        {
            // When the entry is missing, the text "0" is returned, not a folder path.
            get { return ReadValueFromConfigSettings("NewProjectPath", "0"); }
            set { WriteValueToConfigSettings("NewProjectPath", value); }
        }

        public string OptionTemplatesPath
        {
            // The fallback is evaluated from the registry on every read, even when the entry
            // exists.
            get { return ReadValueFromConfigSettings("TemplatesPath", RegistryItem.UserDataProjectTemplatesPath); }
            // Writes only the file; the registry value used as the getter's default is not
            // updated.
            set { WriteValueToConfigSettings("TemplatesPath", value); }
        }

        /// <summary>
        /// gets the layout status which is supposed to be loaded for a new project
        /// </summary>
        /// 
        /// <returns>loaded layout status</returns>
        public Status OptionDefaultLayoutStatus
        {
            get { return (Status)ReadEntryAsInt("DefaultLayoutStatus", -1); }
            set { WriteValueToConfigSettings("DefaultLayoutStatus", XmlConvert.ToString(Convert.ToInt32(value))); }
        }

        public string OptionUserDefinedLayoutFile
        {
            // The default "0" is returned as text, as for the new project path.
            get { return ReadValueFromConfigSettings("UserDefinedLayoutFile", "0"); }
            set { WriteValueToConfigSettings("UserDefinedLayoutFile", value); }
        }

        public Status OptionDefaultSetupStatus
        {
            get { return (Status)ReadEntryAsInt("DefaultSetupStatus", -1); }
            set { WriteValueToConfigSettings("DefaultSetupStatus", XmlConvert.ToString(Convert.ToInt32(value))); }
        }

        public string OptionUserDefinedSetupFile
        {
            // No fallback: a missing entry shows a message box and returns "".
            get { return ReadValueFromConfigSettings("UserDefinedSetupFile"); }
            set { WriteValueToConfigSettings("UserDefinedSetupFile", value); }
        }

        public Status OptionDefaultBrowserFormatStatus
        {
            get { return (Status)ReadEntryAsInt("DefaultBrowserFormatStatus", -1); }
            set { WriteValueToConfigSettings("DefaultBrowserFormatStatus", XmlConvert.ToString(Convert.ToInt32(value))); }
        }

        public string OptionUserDefinedBrowserFormatFile
        {
            get { return ReadValueFromConfigSettings("UserDefinedBrowserFormatFile"); }
            set { WriteValueToConfigSettings("UserDefinedBrowserFormatFile", value); }
        }

        public StartupOpen OptionStartupOpenStatus
        {
            get { return (StartupOpen)ReadEntryAsInt("StartupOpenStatus", -1); }
            set { WriteValueToConfigSettings("StartupOpenStatus", XmlConvert.ToString(Convert.ToInt32(value))); }
        }

        public string OptionStartupOpenProjectFile
        {
            get { return ReadValueFromConfigSettings("StartupOpenProjectFile"); }
            set { WriteValueToConfigSettings("StartupOpenProjectFile", value); }
        }

        public TemplateOpen OptionOpenTemplate
        {
            // Stored as its integer value, so WithData is 0 and RemoveData is 1.
            get { return (TemplateOpen)ReadEntryAsInt("OpenTemplate", (int)TemplateOpen.RemoveData); }
            set { WriteValueToConfigSettings("OpenTemplate", XmlConvert.ToString(Convert.ToInt32(value))); }
        }

        public NewProjectSettings OptionNewProjectSettings
        {
            // The fallback AsSpecified is 0, so a missing entry returns it quietly.
            get { return (NewProjectSettings)ReadEntryAsInt("NewProjectSettings", (int)NewProjectSettings.AsSpecified); }
            set { WriteValueToConfigSettings("NewProjectSettings", XmlConvert.ToString(Convert.ToInt32(value))); }
        }

        public string OptionUserDefinedTemplateFile
        {
            get { return ReadValueFromConfigSettings("UserDefinedTemplateFile"); }
            set { WriteValueToConfigSettings("UserDefinedTemplateFile", value); }
        }
        #endregion

        #region Eingabe in Project --> Configuration

        public string OptionPhaseWrap  // needed for PointInfo
        {
            // Kept as text with the default "200" and mirrored into the mmChart registry section.
            get { return ReadValueFromConfigSettings("PhaseWrap", "200"); }
            set
            {
                WriteValueToConfigSettings("PhaseWrap", value);
                RegistryItem.SetmmChartToReg("PhaseWrap", value);
            }
        }

        /// <summary>
        /// the option "OptionChartUseHanningForCorrelation" regulates if the hanning window is to be used for correlation calculation or not in mmChart
        /// </summary>
        /// 
        /// <returns>matching boolean</returns>
        public bool OptionChartUseHanningForCorrelation
        {
            // Read from the mmChart node; "1", "0", and "true" or "false" in any letter case are
            // all accepted.
            get { return ReadNodeEntryAsBool("mmChart", "UseHanningForCorrelation", false); }
            set
            {
                string valueAsString = "0";

                // Stored as "1" or "0" instead of "true" or "false". Both are accepted when read.
                if (value)
                {
                    valueAsString = "1";
                }

                WriteValueToConfigSettingsNode("mmChart", "UseHanningForCorrelation", valueAsString);
                // Runs even when the mmChart node is missing and the file write only logged.
                RegistryItem.SetmmChartToReg("UseHanningForCorrelation", valueAsString);
            }
        }

        public string OptionTachoToolOpacity
        {
            // The opacity is kept as text with the default "70", in the file only.
            get { return ReadValueFromConfigSettings("TachoToolOpacity", "70"); }
            set { WriteValueToConfigSettings("TachoToolOpacity", value); }
        }

        #endregion

        #region Eingabe in Project --> Export Txt File

        // reflects the translation option from a drop down menu
        public int OptionXValueDisplayType
        {
            // Integer default 0; the value is not checked against any range.
            get { return ReadEntryAsInt("XValueDisplayType", 0); }
            set
            {
                WriteValueToConfigSettings("XValueDisplayType", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("XValueDisplayType", XmlConvert.ToString(value));
            }
        }
        // reflects the representation of decimals (Ultraformat='16', Double- (old financial='17'), Number- (Standard='18') formatting
        public int OptionXValueDecimalsMode   // mode is 16=ultraformat, Double=17 or Number = 18
        {
            // Default 16; the getter returns any stored integer, not only 16, 17 or 18.
            get { return ReadEntryAsInt("XValueDecimalsMode", 16); }
            set
            {
                // ReSharper disable once StringLiteralTypo
                WriteValueToConfigSettings("XValueDecimalsMode", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("XValueDecimalsMode", XmlConvert.ToString(value));
            }
        }

        public string OptionXValueUserFormat  // represents the user format 
        {
            // The default "%.3f" is stored and returned as plain text and is not interpreted here.
            get { return ReadValueFromConfigSettings("XValueUserFormat", "%.3f"); }
            set
            {
                WriteValueToConfigSettings("XValueUserFormat", value);
                RegistryItem.SetmmChartToReg("XValueUserFormat", value);
            }
        }

        public int OptionXValueNumberDecimals // decimal places used; more or less default
        {
            // Default 3 decimals; negative stored values pass through unchanged.
            get { return ReadEntryAsInt("XValueNumberDecimals", 3); }
            set
            {
                WriteValueToConfigSettings("XValueNumberDecimals", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("XValueNumberDecimals", XmlConvert.ToString(value));
            }
        }

        public int OptionYValueDisplayType  // number or user format
        {
            get { return ReadEntryAsInt("YValueDisplayType", 0); }
            set
            {
                WriteValueToConfigSettings("YValueDisplayType", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("YValueDisplayType", XmlConvert.ToString(value));
            }
        }

        public string OptionYValueUserFormat // represents the user format (%.3f)
        {
            get { return ReadValueFromConfigSettings("YValueUserFormat", "%.3f"); }
            set
            {
                WriteValueToConfigSettings("YValueUserFormat", value);
                RegistryItem.SetmmChartToReg("YValueUserFormat", value);
            }
        }

        public int OptionYValueDecimalsMode // mode is 16=ultraformat or 17 = column format or 18=number format
        {
            get { return ReadEntryAsInt("YValueDecimalsMode", 16); }
            set
            {
                WriteValueToConfigSettings("YValueDecimalsMode", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("YValueDecimalsMode", XmlConvert.ToString(value));
            }
        }

        public int OptionYValueNumberDecimals  // decimal places used; more or less default
        {
            // Default 6 decimals for Y, against 3 for X.
            get { return ReadEntryAsInt("YValueNumberDecimals", 6); }
            set
            {
                WriteValueToConfigSettings("YValueNumberDecimals", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("YValueNumberDecimals", XmlConvert.ToString(value));
            }
        }

        public int OptionYValueDbNumberDecimals  // decimal places used for dB formats; more or less default
        {
            // The file and registry key is YValueDbNumberDecimal, without the trailing s of the
            // property name. Renaming either side would stop existing files from being read.
            get { return ReadEntryAsInt("YValueDbNumberDecimal", 1); }
            set
            {
                WriteValueToConfigSettings("YValueDbNumberDecimal", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("YValueDbNumberDecimal", XmlConvert.ToString(value));
            }
        }

        public int OptionEnableToolMouseOver
        {
            // PointInfoTool and BarTool support hide/show tool value ("hot spot") markers; currently this is imple-
            // mented in Project...Options...Export to Text file, but it's not foreseen in  Eo2DLib Export dialogs, and 
            // also not in mmChart's Define->Cursor,  So this must be implemented later; temporarily the option can be
            // accessed (by the user) through the .config file
            get { return ReadEntryAsInt("EnableToolMouseOver", 1); }
            set
            {
                WriteValueToConfigSettings("EnableToolMouseOver", XmlConvert.ToString(value));
                // Mirrored into the Eo2D registry section, unlike the chart options around it.
                RegistryItem.SetEo2DToReg("EnableToolMouseOver", XmlConvert.ToString(value));
            }
        }

        // Project/Options/Export to Text File:
        // Cursor needs more options to allow the user to set the 
        // DrawCursorLabels from XValueDrawCursorBall
        public int OptionDrawCursorLabelForReferenceTraces
        {
            // Default 1; mirrored into the mmChart registry section.
            get { return ReadEntryAsInt("DrawCursorLabelForReferenceTraces", 1); }
            set
            {
                WriteValueToConfigSettings("DrawCursorLabelForReferenceTraces", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("DrawCursorLabelForReferenceTraces", XmlConvert.ToString(value));
            }
        }
        public int OptionShowCursorValuesForReferenceTraces
        {
            get { return ReadEntryAsInt("ShowCursorValuesForReferenceTraces", 1); }
            set
            {
                WriteValueToConfigSettings("ShowCursorValuesForReferenceTraces", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("ShowCursorValuesForReferenceTraces", XmlConvert.ToString(value));
            }
        }

        public string OptionTimeFormat
        {
            // Read from the mmChart node with the default "0", while the other chart options here
            // are top-level entries.
            get { return ReadValueFromConfigSettingsNode("mmChart", "TimeFormat", "0"); }
            set
            {
                WriteValueToConfigSettingsNode("mmChart", "TimeFormat", value);
                RegistryItem.SetmmChartToReg("TimeFormat", value);
            }
        }

        #endregion

        #region Eingabe in Project --> Shock Capture and Project --> Shock Response

        public string OptionShockCapturescDeltaVelocityTolerance
        {
            // Default "10" as text; mirrored into the shock capture registry section.
            get { return ReadValueFromConfigSettings("scDeltaVelocityTolerance", "10"); }
            set
            {
                WriteValueToConfigSettings("scDeltaVelocityTolerance", value);
                RegistryItem.SetShockCaptureToReg("scDeltaVelocityTolerance", value);
            }
        }

        public string OptionShockCapturescDeltaDurationTolerance
        {
            get { return ReadValueFromConfigSettings("scDeltaDurationTolerance", "10"); }
            set
            {
                WriteValueToConfigSettings("scDeltaDurationTolerance", value);
                RegistryItem.SetShockCaptureToReg("scDeltaDurationTolerance", value);
            }
        }

        // Project/Shock Capture:
        public string OptionShockLevel
        {
            // Default "0.1". Although it is listed with shock capture, it is mirrored into the
            // mmChart registry section.
            get { return ReadValueFromConfigSettings("ShockLevel", "0.1"); }
            set
            {
                WriteValueToConfigSettings("ShockLevel", value);
                RegistryItem.SetmmChartToReg("ShockLevel", value);
            }
        }

        // Project/Shock Response:
        public int OptionShockIntegrationStandard  // 0 = SRS, 1 = HSI
        {
            // Integer default 0; other values are returned unchecked.
            get { return ReadEntryAsInt("ShockIntegrationStandard", 0); }
            set
            {
                WriteValueToConfigSettings("ShockIntegrationStandard", XmlConvert.ToString(value));
                RegistryItem.SetmmChartToReg("ShockIntegrationStandard", XmlConvert.ToString(value));
            }
        }

        public string OptionShockCaptureXIncr
        {
            // The generic name XIncr is matched anywhere in the file, so any "v" called XIncr in
            // any node can answer this read, and the first in document order wins.
            get { return ReadValueFromConfigSettings("XIncr", "1"); }
            set
            {
                WriteValueToConfigSettings("XIncr", value);
                RegistryItem.SetShockCaptureToReg("XIncr", value);
            }
        }

        public string OptionShockCaptureYIncr
        {
            get { return ReadValueFromConfigSettings("YIncr", "1"); }
            set
            {
                WriteValueToConfigSettings("YIncr", value);
                RegistryItem.SetShockCaptureToReg("YIncr", value);
            }
        }

        public string OptionShockCaptureID
        {
            // ID is likewise matched anywhere in the file; its default is "Processed Shock
            // Capture".
            get { return ReadValueFromConfigSettings("ID", "Processed Shock Capture"); }
            set
            {
                WriteValueToConfigSettings("ID", value);
                RegistryItem.SetShockCaptureToReg("ID", value);
            }
        }

        public string OptionShockCaptureAutoAdjust
        {
            // The default "x" is returned as text.
            get { return ReadValueFromConfigSettings("AutoAdjust", "x"); }
            set
            {
                WriteValueToConfigSettings("AutoAdjust", value);
                RegistryItem.SetShockCaptureToReg("AutoAdjust", value);
            }
        }

        public bool OptionSrsAboveReferenceToleranceCheck
        {
            // Defaults to true, while the upper and lower limit checks default to false.
            get { return ReadEntryAsBool("srsAboveReferenceToleranceCheck", true); }
            set
            {
                WriteValueToConfigSettings("srsAboveReferenceToleranceCheck", XmlConvert.ToString(value));
                // Mirrored into the shock response registry section, as are the tolerance values
                // below.
                RegistryItem.SetShockResponseToReg("srsAboveReferenceToleranceCheck", XmlConvert.ToString(value));
            }
        }

        public bool OptionSrsAboveUpperLimitToleranceCheck
        {
            get { return ReadEntryAsBool("srsAboveUpperLimitToleranceCheck", false); }
            set
            {
                WriteValueToConfigSettings("srsAboveUpperLimitToleranceCheck", XmlConvert.ToString(value));
                RegistryItem.SetShockResponseToReg("srsAboveUpperLimitToleranceCheck", XmlConvert.ToString(value));
            }
        }

        public bool OptionSrsBelowLowerLimitToleranceCheck
        {
            get { return ReadEntryAsBool("srsBelowLowerLimitToleranceCheck", false); }
            set
            {
                WriteValueToConfigSettings("srsBelowLowerLimitToleranceCheck", XmlConvert.ToString(value));
                RegistryItem.SetShockResponseToReg("srsBelowLowerLimitToleranceCheck", XmlConvert.ToString(value));
            }
        }

        public string OptionSrsAboveReferenceToleranceValue
        {
            // Default "50", against "20" for the two limit tolerances.
            get { return ReadValueFromConfigSettings("srsAboveReferenceToleranceValue", "50"); }
            set
            {
                WriteValueToConfigSettings("srsAboveReferenceToleranceValue", value);
                RegistryItem.SetShockResponseToReg("srsAboveReferenceToleranceValue", value);
            }
        }

        public string OptionSrsAboveUpperLimitToleranceValue
        {
            get { return ReadValueFromConfigSettings("srsAboveUpperLimitToleranceValue", "20"); }
            set
            {
                WriteValueToConfigSettings("srsAboveUpperLimitToleranceValue", value);
                RegistryItem.SetShockResponseToReg("srsAboveUpperLimitToleranceValue", value);
            }
        }

        public string OptionSrsBelowLowerLimitToleranceValue
        {
            get { return ReadValueFromConfigSettings("srsBelowLowerLimitToleranceValue", "20"); }
            set
            {
                WriteValueToConfigSettings("srsBelowLowerLimitToleranceValue", value);
                RegistryItem.SetShockResponseToReg("srsBelowLowerLimitToleranceValue", value);
            }
        }

        #endregion

        #region Eingabe in Project --> Waterfall and Project --> Campbell

        public string Option3DDefault
        {
            // Read from the mp_soa_x32_ui_waterfall node; file only, with no registry mirror.
            get { return ReadValueFromConfigSettingsNode("mp_soa_x32_ui_waterfall", "3DDefault", "0"); }
            set { WriteValueToConfigSettingsNode("mp_soa_x32_ui_waterfall", "3DDefault", value); }
        }

        public string Option3DSecondAxis
        {
            // The default is the integer of mgZRPM, which is "0". The axis enum is persisted by
            // its explicit numbers 0, 2 and 4, so those numbers must stay fixed.
            get { return ReadValueFromConfigSettingsNode("mp_soa_x32_ui_waterfall", "3DSecondAxis", XmlConvert.ToString(Convert.ToInt32(eAxisCZScale.mgZRPM))); }
            // Convert.ToInt32 stores mgZRecno, for example, as "4".
            set { WriteValueToConfigSettingsNode("mp_soa_x32_ui_waterfall", "3DSecondAxis", XmlConvert.ToString(Convert.ToInt32(value))); }
        }

        public string Option3DFreqAxis
        {
            get { return ReadValueFromConfigSettingsNode("mp_soa_x32_ui_waterfall", "3DFreqAxis", "0"); }
            set { WriteValueToConfigSettingsNode("mp_soa_x32_ui_waterfall", "3DFreqAxis", value); }
        }

        public bool Option3DShowLegend
        {
            // Unlike its neighbours, this is a top-level entry rather than one in the waterfall
            // node.
            get { return ReadEntryAsBool("3DShowLegend", false); }
            set { WriteValueToConfigSettings("3DShowLegend", XmlConvert.ToString(value)); }
        }

        #endregion

        #region Eingabe in Project --> Sounds

        public bool OptionSoundsFileSelectTrigger
        {
            // Sounds entries live in the Sounds node and are not mirrored to the registry.
            get { return ReadNodeEntryAsBool("Sounds", "FileSelectTrigger", false); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileSelectTrigger", XmlConvert.ToString(value));
            }
        }

        public string OptionSoundsFileTrigger
        {
            // No fallback is given, so a missing entry shows a message box and returns an empty
            // string. The same applies to the other getters here that omit a fallback.
            get { return ReadValueFromConfigSettingsNode("Sounds", "FileTrigger"); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileTrigger", value);
            }
        }

        public bool OptionSoundsFileSelectOverload
        {
            get { return ReadNodeEntryAsBool("Sounds", "FileSelectOverload", false); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileSelectOverload", XmlConvert.ToString(value));
            }
        }

        public string OptionSoundsFileOverload
        {
            get { return ReadValueFromConfigSettingsNode("Sounds", "FileOverload"); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileOverload", value);
            }
        }

        public int OptionSoundsFileSelectNexDOF
        {
            // Read as an integer rather than a bool, so a stored "true" or "false" is rewritten as
            // "1" or "0" when it is read.
            get { return ReadNodeEntryAsInt("Sounds", "FileSelectNexDOF", 0); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileSelectNexDOF", XmlConvert.ToString(value));
            }
        }

        public string OptionSoundsFileNexDOF
        {
            get { return ReadValueFromConfigSettingsNode("Sounds", "FileNexDOF"); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileNexDOF", value);
            }
        }

        public bool OptionSoundsFileSelectDoubleImpact
        {
            get { return ReadNodeEntryAsBool("Sounds", "FileSelectDoubleImpact", false); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileSelectDoubleImpact", XmlConvert.ToString(value));
            }
        }

        public string OptionSoundsFileDoubleImpact
        {
            get { return ReadValueFromConfigSettingsNode("Sounds", "FileDoubleImpact"); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileDoubleImpact", value);
            }
        }

        public bool OptionSoundsFileSelectStopAcquisition
        {
            get { return ReadNodeEntryAsBool("Sounds", "FileSelectStopAcquisition", false); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileSelectStopAcquisition", XmlConvert.ToString(value));
            }
        }

        public string OptionSoundsFileStopAcquisition
        {
            get { return ReadValueFromConfigSettingsNode("Sounds", "FileStopAcquisition"); }
            set
            {
                WriteValueToConfigSettingsNode("Sounds", "FileStopAcquisition", value);
            }
        }
        #endregion

        #region Eingabe in Project --> Random Control

        public string OptionRandomControlMax
        {
            // The default "10.0" is returned as text.
            get { return ReadValueFromConfigSettingsNode("RandomControl", "Max", "10.0"); }
            set
            {
                WriteValueToConfigSettingsNode("RandomControl", "Max", value);
                // RandomControl values are mirrored under a "RandomControl" subkey of the
                // acquisition registry area. MaxLevel is the one value kept only in the file.
                RegistryItem.SetAcquisitionToKey("RandomControl", "Max", value);
            }
        }

        public string OptionRandomControlStart
        {
            get { return ReadValueFromConfigSettingsNode("RandomControl", "Start", "0.025"); }
            set
            {
                WriteValueToConfigSettingsNode("RandomControl", "Start", value);
                RegistryItem.SetAcquisitionToKey("RandomControl", "Start", value);
            }
        }

        public string OptionRandomControlMaxLevel
        {
            get { return ReadValueFromConfigSettingsNode("RandomControl", "MaxLevel", "1000"); }
            set
            {
                WriteValueToConfigSettingsNode("RandomControl", "MaxLevel", value);
            }
        }

        public string OptionRandomControlDamping
        {
            get { return ReadValueFromConfigSettingsNode("RandomControl", "Damping", "4"); }
            set
            {
                WriteValueToConfigSettingsNode("RandomControl", "Damping", value);
                RegistryItem.SetAcquisitionToKey("RandomControl", "Damping", value);
            }
        }

        public string OptionRandomControlDelay
        {
            get { return ReadValueFromConfigSettingsNode("RandomControl", "Delay", "2"); }
            set
            {
                WriteValueToConfigSettingsNode("RandomControl", "Delay", value);
                RegistryItem.SetAcquisitionToKey("RandomControl", "Delay", value);
            }
        }
        #endregion

        #region Eingabe in Project --> Sine/Sweep Control

        public string OptionSineSweepControlMax
        {
            // Unlike RandomControl, these getters other than MaxLevel have no fallback. A missing
            // key returns "", and a missing node also shows a message box.
            get { return ReadValueFromConfigSettingsNode("SineSweepControl", "Max"); }
            set
            {
                WriteValueToConfigSettingsNode("SineSweepControl", "Max", value);
                // Mirrored under a SineSweepControl subkey, like the RandomControl values.
                RegistryItem.SetAcquisitionToKey("SineSweepControl", "Max", value);
            }
        }

        public string OptionSineSweepControlStart
        {
            get { return ReadValueFromConfigSettingsNode("SineSweepControl", "Start"); }
            set
            {
                WriteValueToConfigSettingsNode("SineSweepControl", "Start", value);
                RegistryItem.SetAcquisitionToKey("SineSweepControl", "Start", value);
            }
        }

        public string OptionSineSweepControlMaxLevel
        {
            get { return ReadValueFromConfigSettingsNode("SineSweepControl", "MaxLevel", "1000"); }
            set
            {
                // MaxLevel is kept only in the file here as well.
                WriteValueToConfigSettingsNode("SineSweepControl", "MaxLevel", value);
            }
        }
        public string OptionSineSweepControlDamping
        {
            get { return ReadValueFromConfigSettingsNode("SineSweepControl", "Damping"); }
            set
            {
                WriteValueToConfigSettingsNode("SineSweepControl", "Damping", value);
                RegistryItem.SetAcquisitionToKey("SineSweepControl", "Damping", value);
            }
        }

        public string OptionSineSweepControlDelay
        {
            get { return ReadValueFromConfigSettingsNode("SineSweepControl", "Delay"); }
            set
            {
                WriteValueToConfigSettingsNode("SineSweepControl", "Delay", value);
                RegistryItem.SetAcquisitionToKey("SineSweepControl", "Delay", value);
            }
        }
        #endregion Sine/Sweep Control

        #region Eingabe in Project --> Burst Random Control
        public int OptionOffsetEnabled
        {
            // Integer default 0; a stored "true" or "false" is converted when it is read.
            get { return ReadNodeEntryAsInt("BurstRandom", "OffsetEnabled", 0); }
            set
            {
                WriteValueToConfigSettingsNode("BurstRandom", "OffsetEnabled", XmlConvert.ToString(value));
                RegistryItem.SetAcquisitionToKey("BurstRandom", "OffsetEnabled", XmlConvert.ToString(value));
            }
        }

        public string OptionOffsetVoltage
        {
            // The default "1.00" is returned as text.
            get { return ReadValueFromConfigSettingsNode("BurstRandom", "OffsetVoltage", "1.00"); }
            set
            {
                WriteValueToConfigSettingsNode("BurstRandom", "OffsetVoltage", value);
                RegistryItem.SetAcquisitionToKey("BurstRandom", "OffsetVoltage", value);
            }
        }

        public int OptionRampUpEnabled
        {
            // Defaults to 1, unlike the offset flag.
            get { return ReadNodeEntryAsInt("BurstRandom", "RampUpEnabled", 1); }
            set
            {
                WriteValueToConfigSettingsNode("BurstRandom", "RampUpEnabled", XmlConvert.ToString(value));
                RegistryItem.SetAcquisitionToKey("BurstRandom", "RampUpEnabled", XmlConvert.ToString(value));
            }
        }
        #endregion Burst Random Control

        #region Eingabe in Project --> Sources
        public int OptionAllowSourceInRotate
        {
            // The Sources flags are file only and default to 0.
            get { return ReadNodeEntryAsInt("Sources", "AllowSourceInRotate", 0); }
            set
            {
                WriteValueToConfigSettingsNode("Sources", "AllowSourceInRotate", XmlConvert.ToString(value));
            }
        }

        public int OptionAllowSourceInShockCapture
        {
            get { return ReadNodeEntryAsInt("Sources", "AllowSourceInShockCapture", 0); }
            set
            {
                WriteValueToConfigSettingsNode("Sources", "AllowSourceInShockCapture", XmlConvert.ToString(value));
            }
        }

        public int OptionAllowSourceInShockResponse
        {
            get { return ReadNodeEntryAsInt("Sources", "AllowSourceInShockResponse", 0); }
            set
            {
                WriteValueToConfigSettingsNode("Sources", "AllowSourceInShockResponse", XmlConvert.ToString(value));
            }
        }
        public float GetSourceFrequencyStep(int sourceNumber)
        {
            // Keys are built per source; for source 2 the key is "Source2FrequencyStep". The
            // defaults are 1 for frequency and phase steps and 0.1 for amplitude steps.
            return ReadNodeEntryAsFloat("Sources", $"Source{sourceNumber}FrequencyStep", 1);
        }

        public void SetSourceFrequencyStep(int sourceNumber, float frequencyStep)
        {
            // XmlConvert writes the float invariantly, for example 0.1f as "0.1", which matches
            // the invariant parsing on read.
            WriteValueToConfigSettingsNode("Sources", $"Source{sourceNumber}FrequencyStep", XmlConvert.ToString(frequencyStep));
        }

        public float GetSourceAmplitudeStep(int sourceNumber)
        {
            // The default amplitude step is 0.1.
            return ReadNodeEntryAsFloat("Sources", $"Source{sourceNumber}AmplitudeStep", 0.1f);
        }

        public void SetSourceAmplitudeStep(int sourceNumber, float amplitudeStep)
        {
            WriteValueToConfigSettingsNode("Sources", $"Source{sourceNumber}AmplitudeStep", XmlConvert.ToString(amplitudeStep));
        }

        public float GetSourcePhaseStep(int sourceNumber)
        {
            return ReadNodeEntryAsFloat("Sources", $"Source{sourceNumber}PhaseStep", 1);
        }

        public void SetSourcePhaseStep(int sourceNumber, float phaseStep)
        {
            WriteValueToConfigSettingsNode("Sources", $"Source{sourceNumber}PhaseStep", XmlConvert.ToString(phaseStep));
        }
        #endregion

        #region Eingabe in Project --> Import / Export

        public string OptionImportExportUnattended
        {
            // Default "0"; mirrored into the settings registry section, like the other import and
            // export strings here.
            get { return ReadValueFromConfigSettings("ImportExportUnattended", "0"); }
            set
            {
                WriteValueToConfigSettings("ImportExportUnattended", value);
                RegistryItem.SetSettingsToReg("ImportExportUnattended", value);
            }
        }

        public string OptionImportAllSOTFlag  // Flag used for unattended workspace import in Dialogs.cpp
        {
            get { return ReadValueFromConfigSettings("ImportAllSOTFlag", "1"); }
            set
            {
                WriteValueToConfigSettings("ImportAllSOTFlag", value);
                RegistryItem.SetSettingsToReg("ImportAllSOTFlag", value);
            }
        }

        public string OptionExportGeometriesWithWorkspace
        {
            get { return ReadValueFromConfigSettings("ExportGeometriesWithWorkspace", "1"); }
            set
            {
                WriteValueToConfigSettings("ExportGeometriesWithWorkspace", value);
                RegistryItem.SetSettingsToReg("ExportGeometriesWithWorkspace", value);
            }
        }

        public string OptionUFFExportType  // value = 0 - writes singleprecision
        {
            // Default "0"; the text is not checked.
            get { return ReadValueFromConfigSettings("UFFExportType", "0"); }
            set
            {
                WriteValueToConfigSettings("UFFExportType", value);
                RegistryItem.SetSettingsToReg("UFFExportType", value);
            }
        }

        public int OptionTXTExportUnits
        {
            get { return ReadEntryAsInt("TXTExportUnits", 0); }
            // int.ToString uses the current culture, unlike the XmlConvert calls elsewhere; a
            // non-negative number gives the same plain digits either way.
            set { WriteValueToConfigSettings("TXTExportUnits", value.ToString()); }
        }

        public int OptionTXTExportFormat
        {
            get { return ReadEntryAsInt("TXTExportFormat", 0); }
            set { WriteValueToConfigSettings("TXTExportFormat", value.ToString()); }
        }

        // Text-Export format options 1,3,5,7
        public int OptionTXTExportFormatComplex
        {
            // Any integer is returned; the set of valid format codes is not checked here.
            get { return ReadEntryAsInt("TXTExportFormatComplex", 0); }
            set { WriteValueToConfigSettings("TXTExportFormatComplex", value.ToString()); }
        }

        public int OptionMatlabExportUnits
        {
            get { return ReadEntryAsInt("MatlabExportUnits", 0); }
            set { WriteValueToConfigSettings("MatlabExportUnits", value.ToString()); }
        }

        public int OptionMatlabExportFileFormat
        {
            get { return ReadEntryAsInt("MatlabExportFileFormat", 0); }
            set { WriteValueToConfigSettings("MatlabExportFileFormat", value.ToString()); }
        }

        // Matlab-Export format options 1,3,5,7
        public int OptionMatlabExportFormatComplex
        {
            get { return ReadEntryAsInt("MatlabExportFormatComplex", 0); }
            set { WriteValueToConfigSettings("MatlabExportFormatComplex", value.ToString()); }
        }

        public int OptionIncludeWSInMeasurementName
        {
            get { return ReadEntryAsInt("TXTIncludeWSInMeasurementName", 0); }
            set { WriteValueToConfigSettings("TXTIncludeWSInMeasurementName", value.ToString()); }
        }

        public int UffAllowExtendedNodeNames
        {
            get { return ReadEntryAsInt("UffAllowExtendedNodeNames", 0); }
            // One of the few integer options in this group that is also mirrored to the registry.
            set { WriteValueToConfigSettings("UffAllowExtendedNodeNames", value.ToString()); RegistryItem.SetSettingsToReg("UffAllowExtendedNodeNames", value.ToString()); }
        }
        
        public int OptionOpenTxtFileAfterExport
        {
            get { return ReadEntryAsInt("TXTOpenFileAfterExport", 0); }
            set { WriteValueToConfigSettings("TXTOpenFileAfterExport", value.ToString()); }
        }
        #endregion

        #region Eingabe in Processing --> Data Processing Settings

        public int OptionAdvancedImpact
        {
            // Default 0; written invariantly and mirrored into the settings section.
            get { return ReadEntryAsInt("AdvancedImpact", 0); }
            set
            {
                WriteValueToConfigSettings("AdvancedImpact", XmlConvert.ToString(value));
                RegistryItem.SetSettingsToReg("AdvancedImpact", XmlConvert.ToString(value));
            }
        }

        public string OptionOrderCalcWindow
        {
            // The default window name "Blackman" is text; the value is mirrored into the
            // computation section.
            get { return ReadValueFromConfigSettings("OrderCalcWindowType", "Blackman"); }
            set
            {
                WriteValueToConfigSettings("OrderCalcWindowType", value);
                RegistryItem.SetComputationToReg("OrderCalcWindowType", value);
            }
        }
        #endregion

        #region Eingabe in Project --> Computation Settings

        // Tachocalc - d.h. Auswertung der "Cycles" -> GMP-engine-computation had to be orckestrated anew from scratch
        public int OptionComputationQFactor
        {
            // Integer default 0, mirrored into the mmChart section although it is grouped with the
            // computation settings.
            get { return ReadEntryAsInt("QFactorMode", 0); }
            set { WriteValueToConfigSettings("QFactorMode", XmlConvert.ToString(value)); RegistryItem.SetmmChartToReg("QFactorMode", XmlConvert.ToString(value)); }
        }

        public string OptionComputationOnlineIntegrationStartFreq
        {
            get { return ReadValueFromConfigSettings("OnlineIntegrationStartFreq", "0"); }
            set { WriteValueToConfigSettings("OnlineIntegrationStartFreq", value); RegistryItem.SetmmChartToReg("OnlineIntegrationStartFreq", value); }
        }

        public string OptionDisableMimoFRFComputation
        {
            get { return ReadValueFromConfigSettings("DisableMimoFRFComputation", "0"); }
            // value.ToString() on a string returns the same text, so the file and the registry
            // receive the value unchanged.
            set { WriteValueToConfigSettings("DisableMimoFRFComputation", value.ToString()); RegistryItem.SetComputationToReg("DisableMimoFRFComputation", value.ToString()); }
        }

        // Additional TCP/IP messages for GMP-processing server, processing only half as many FRFs
        // compared to before (option "SwapReferenceAndResponseInImpactMode")
        public string OptionSwapReferenceAndResponseInImpactModeComputation
        {
            // Default "1", unlike the "0" defaults around it.
            get { return ReadValueFromConfigSettings("SwapReferenceAndResponseInImpactMode", "1"); }
            set { WriteValueToConfigSettings("SwapReferenceAndResponseInImpactMode", value.ToString()); RegistryItem.SetComputationToReg("SwapReferenceAndResponseInImpactMode", value.ToString()); }
        }
        public string OptionComputationHistogramDataRange
        {
            // The default "0.0" is returned as text.
            get { return ReadValueFromConfigSettings("HistogramDataRange", "0.0"); }
            set { WriteValueToConfigSettings("HistogramDataRange", value.ToString()); RegistryItem.SetComputationToReg("HistogramDataRange", value.ToString()); }
        }

        public bool OptionComputationNormalizeCorrelation   // only relevant for mmEngine
        {
            // Read from the Computation node with the default false.
            get { return ReadNodeEntryAsBool("Computation", "NormalizeCorrelation", false); }
            set 
            { 
                // Stored as "1" or "0" below the Computation node, where the getter reads it.
                string valueString = "0";
                
                if (value)
                {
                    valueString = "1";
                }

                WriteValueToConfigSettingsNode("Computation", "NormalizeCorrelation", valueString); 
                RegistryItem.SetComputationToReg("NormalizeCorrelation", valueString); 
            }
        }

        public string OptionSinRedColaFilter
        {
            // The default "0,0" is plain text containing a comma and is not parsed here.
            get { return ReadValueFromConfigSettings("SinRedCOLAFilter", "0,0"); }
            set { WriteValueToConfigSettings("SinRedCOLAFilter", value); RegistryItem.SetComputationToReg("SinRedCOLAFilter", value); }
        }

        public string OptionNiAvgN  // needed in mmDriverNi - defines the number of averages for sine
        {
            // Default "500"; mirrored into the NI registry section, like the three settings that
            // follow.
            get { return ReadValueFromConfigSettings("avgN", "500"); }
            set { WriteValueToConfigSettings("avgN", value); RegistryItem.SetNIToReg("avgN", value); }
        }

        public string OptionNiOverSampleFactor_Other  // needed in mmDriverNi - defines the number of overSampling factor for no sine
        {
            get { return ReadValueFromConfigSettings("OverSampleFactor_Other", "2"); }
            
            set 
            { 
                WriteValueToConfigSettings("OverSampleFactor_Other", value); 
                RegistryItem.SetNIToReg("OverSampleFactor_Other", value);      
            }
        }
        
        public string OptionNiOverSampleFactor_Sine  // needed in mmDriverNi - defines the number of overSampling factor for sine
        {
            // Default "500" for sine, against "2" for the other oversampling factor.
            get { return ReadValueFromConfigSettings("OverSampleFactor_Sine", "500"); }
            set { WriteValueToConfigSettings("OverSampleFactor_Sine", value); RegistryItem.SetNIToReg("OverSampleFactor_Sine", value); }
        }

        public string OptionNiSourceDelay
        {
            get { return ReadValueFromConfigSettings("SourceDelay", "0"); }
            set { WriteValueToConfigSettings("SourceDelay", value); RegistryItem.SetNIToReg("SourceDelay", value); }
        }


        public string OptionSRAAnalyseModel
        {
            // SRA settings live in the SRA node and are kept in the file only.
            get { return ReadValueFromConfigSettingsNode("SRA", "AnalyseModel", "0"); }
            set { WriteValueToConfigSettingsNode("SRA", "AnalyseModel", value); }
        }

        public double OptionSRADamping
        {
            // The fallback 2 is passed as "2" and parsed back invariantly.
            get { return ReadNodeEntryAsDouble("SRA", "SRA_Damping", 2); }
            set
            {
                string configName = "SRA_Damping";
                // Formatted with the invariant culture so that ReadNodeEntryAsDouble can parse it
                // back; for example, 2.5 is written as "2.5" on every locale.
                string valueString = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Writes through Current rather than this instance. For a derived instance with
                // another ConfigSettingsXmlPathFile, the value goes to Current's file while the
                // getter reads this instance's file.
                Current.WriteValueToConfigSettingsNode("SRA", configName, valueString);
            }
        }

        public string OptionSRADampingRatios
        {
            // Semicolon-separated text whose default lists 2.0, 3.0 and 4.0; nothing is split or
            // parsed here.
            get { return ReadValueFromConfigSettingsNode("SRA", "SRA_DampingRatios", "2.0;3.0;4.0"); }
            set { WriteValueToConfigSettingsNode("SRA", "SRA_DampingRatios", value); }
        }

        public bool OptionSRAInstanceCompositeAbsolute
        {
            // Defaults to true, while the other instance flags below default to false.
            get { return ReadNodeEntryAsBool("SRA", "InstanceCompositeAbsolute", true); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstanceCompositeAbsolute", XmlConvert.ToString(value));
            }
        }

        public bool OptionSRAInstanceCompositeNegative
        {
            get { return ReadNodeEntryAsBool("SRA", "InstanceCompositeNegative", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstanceCompositeNegative", XmlConvert.ToString(value));
            }
        }

        public bool OptionSRAInstanceCompositePositive
        {
            get { return ReadNodeEntryAsBool("SRA", "InstanceCompositePositive", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstanceCompositePositive", XmlConvert.ToString(value));
            }
        }
        public bool OptionSRAInstanceCorrections
        {
            get { return ReadNodeEntryAsBool("SRA", "InstanceCorrections", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstanceCorrections", XmlConvert.ToString(value));
            }
        }

        public bool OptionSRAInstancePrimaryAbsolute
        {
            get { return ReadNodeEntryAsBool("SRA", "InstancePrimaryAbsolute", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstancePrimaryAbsolute", XmlConvert.ToString(value));
            }
        }

        public bool OptionSRAInstancePrimaryNegative
        {
            get { return ReadNodeEntryAsBool("SRA", "InstancePrimaryNegative", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstancePrimaryNegative", XmlConvert.ToString(value));
            }
        }

        public bool OptionSRAInstancePrimaryPositive
        {
            get { return ReadNodeEntryAsBool("SRA", "InstancePrimaryPositive", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstancePrimaryPositive", XmlConvert.ToString(value));
            }
        }

        public bool OptionSRAInstanceResidualAbsolute
        {
            get { return ReadNodeEntryAsBool("SRA", "InstanceResidualAbsolute", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstanceResidualAbsolute", XmlConvert.ToString(value));
            }
        }

        public bool OptionSRAInstanceResidualNegative
        {
            get { return ReadNodeEntryAsBool("SRA", "InstanceResidualNegative", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstanceResidualNegative", XmlConvert.ToString(value));
            }
        }

        public bool OptionSRAInstanceResidualPositive
        {
            get { return ReadNodeEntryAsBool("SRA", "InstanceResidualPositive", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "InstanceResidualPositive", XmlConvert.ToString(value));
            }
        }

        public double OptionSRAMaxFrequency
        {
            // Default 4000; the setter writes with the invariant culture so the value parses back
            // on any locale.
            get { return ReadNodeEntryAsDouble("SRA", "MaxFrequency", 4000); }
            set
            {
                string configName = "MaxFrequency";
                string valueString = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                Current.WriteValueToConfigSettingsNode("SRA", configName, valueString);
            }
        }

        public double OptionSRAMinFrequency
        {
            // Default 62.5, passed to the reader as "62.5".
            get { return ReadNodeEntryAsDouble("SRA", "MinFrequency", 62.5); }
            set
            {
                string configName = "MinFrequency";
                string valueString = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                Current.WriteValueToConfigSettingsNode("SRA", configName, valueString);
            }
        }

        public string OptionSRAOctaveSpacing
        {
            // The default "1/12" is kept as text and never parsed here.
            get { return ReadValueFromConfigSettingsNode("SRA", "OctaveSpacing", "1/12"); }
            set { WriteValueToConfigSettingsNode("SRA", "OctaveSpacing", value); }
        }

        public bool OptionSRAReduceData
        {
            get { return ReadNodeEntryAsBool("SRA", "ReduceData", false); }
            set
            {
                WriteValueToConfigSettingsNode("SRA", "ReduceData", XmlConvert.ToString(value));
            }
        }

        public float OptionSRAResidualAmplitude
        {
            // Float default 5.
            get { return ReadNodeEntryAsFloat("SRA", "ResidualAmplitude", 5); }
            set
            {
                string configName = "ResidualAmplitude";
                string valueString = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                Current.WriteValueToConfigSettingsNode("SRA", configName, valueString);
            }
        }

        public double OptionSRAResponseFreq
        {
            get { return ReadNodeEntryAsDouble("SRA", "ResponseFreq", 2000); }
            set
            {
                string configName = "ResponseFreq";
                string valueString = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                Current.WriteValueToConfigSettingsNode("SRA", configName, valueString);
            }
        }
        #endregion Srs Config Options

        #region Eingabe in Project --> VibPilot Functions

        public string OptionVpDiskChannels
        {
            // An empty fallback, so a missing entry raises a message box; mirrored into the
            // VibPilot section.
            get { return ReadValueFromConfigSettings("VpDiskChannels", ""); }
            set { WriteValueToConfigSettings("VpDiskChannels", value); RegistryItem.SetVibPilotToReg("VpDiskChannels", value); }
        }

        public string OptionVpDiskSampleFrequency
        {
            get { return ReadValueFromConfigSettings("VpDiskSampleFrequency", ""); }
            set { WriteValueToConfigSettings("VpDiskSampleFrequency", value); RegistryItem.SetVibPilotToReg("VpDiskSampleFrequency", value); }
        }

        public string OptionAviSaveOnlyOneCycle
        {
            get { return ReadValueFromConfigSettings("AviSaveOnlyOneCycle", "1"); }
            // Default "1"; mirrored into the animation registry section, like the two line widths
            // below.
            set { WriteValueToConfigSettings("AviSaveOnlyOneCycle", value); RegistryItem.SetAnimationToReg("AviSaveOnlyOneCycle", value); }
        }

        public string OptionAnimatedLineWidth
        {
            get { return ReadValueFromConfigSettings("AnimatedLineWidth", "1"); }
            set { WriteValueToConfigSettings("AnimatedLineWidth", value); RegistryItem.SetAnimationToReg("AnimatedLineWidth", value); }
        }

        public string OptionUndeformedLineWidth
        {
            get { return ReadValueFromConfigSettings("UndeformedLineWidth", "1"); }
            set { WriteValueToConfigSettings("UndeformedLineWidth", value); RegistryItem.SetAnimationToReg("UndeformedLineWidth", value); }
        }
        #endregion

        #region X32

        public string OptionX3_2M
        {
            // Stored under the key NModules, not under the property name.
            get { return ReadValueFromConfigSettings("NModules", ""); }
            set { WriteValueToConfigSettings("NModules", value); RegistryItem.SetX3_2MToReg("NModules", value); }
        }

        public string UserScriptsPath
        {
            // Read-only; the file key is UserScripts, and a missing entry shows a message box.
            get { return ReadValueFromConfigSettings("UserScripts", ""); }
        }

        public string FilterPath
        {
            get { return ReadValueFromConfigSettings("FilterPath", ""); }
        }
        #endregion

        #region XML Keys (no translation, so far)
        public string CurrentWorkingFolder      // new features o'craft to remember last directory used
        {
            // File only; the empty fallback means a missing entry shows a message box.
            get { return ReadValueFromConfigSettings("CurrentWorkingFolder", ""); }
            set { WriteValueToConfigSettings("CurrentWorkingFolder", value); }
        }

        public string ImportFileType            // 0 = xml and 1 = UFF
        {
            // The default "1" is returned as text.
            get { return ReadValueFromConfigSettings("ImportFileType", "1"); }
            set { WriteValueToConfigSettings("ImportFileType", value); }
        }

        public string ExportFileType            // 0 = xml and 1 = UFF
        {
            get { return ReadValueFromConfigSettings("ExportFileType", "1"); }
            set { WriteValueToConfigSettings("ExportFileType", value); }
        }

        public string ReferenceDatabaseFile
        {
            // Read-only; the file key is ReferencesDatabase.
            get { return ReadValueFromConfigSettings("ReferencesDatabase", ""); }
        }

        // Language used for measurement comments, GUI translation (Europe files in English, China and Japan fiels in local language)
        public string Language
        {
            // The default culture name "en-GB" is text; the value is not validated.
            get { return ReadValueFromConfigSettings("Language", "en-GB"); }
            set { WriteValueToConfigSettings("Language", value); }
        }

        // last used E1432 System setup, active data acquisition hardware
        public string E1432File
        {
            // Stored under "E1432-File" and mirrored into the settings registry section.
            get { return ReadValueFromConfigSettings("E1432-File", ""); }
            set { WriteValueToConfigSettings("E1432-File", value); RegistryItem.SetSettingsToReg("E1432-File", value); }
        }

        /// <summary>
        /// The registry value is preferred when it is present and non-empty. Otherwise the config
        /// file entry is returned. The 64-bit registry view is opened explicitly, so a 32-bit
        /// process reads the same key as a 64-bit one.
        /// </summary>
        public string E1432FileFromRegistry
        {
            get
            {
                // Asking for the 64-bit view on a 32-bit Windows system returns the 32-bit view
                // instead.
                var key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);

                // OpenSubKey opens the key read-only and returns null when KeySettings does not
                // exist, which leads straight to the file value.
                using (var subKey = key.OpenSubKey(RegistryItem.KeySettings))
                {
                    if (subKey != null)
                    {
                        // The as cast gives null for a registry value that is not a string, such
                        // as a DWORD, so that case also falls back to the file.
                        string strRegValue = subKey.GetValue("E1432-File") as string;
                
                        if (!string.IsNullOrEmpty(strRegValue))
                        {
                            return strRegValue;
                        }
                    }
                
                    // The file getter has an empty fallback, so when neither source has a value a
                    // message box is shown and "" is returned.
                    return E1432File;
                }
            }
        }

        // 0 = Hardware; 1 = Simulated Hardware Data Source
        public int SimulatedHardware
        {
            // 0 selects hardware and is the default; any other integer is returned unchecked.
            get { return ReadEntryAsInt("SimulatedHardware", 0); }
            set { WriteValueToConfigSettings("SimulatedHardware", XmlConvert.ToString(value)); }
        }

        public int SimulatedHardwareConfigType
        {
            get { return ReadEntryAsInt("SimulatedHardwareConfigType", 0); }
            set { WriteValueToConfigSettings("SimulatedHardwareConfigType", XmlConvert.ToString(value)); }
        }

        public int SimulatedHardwareStandardTypeIndex
        {
            // The default index is 2.
            get { return ReadEntryAsInt("SimulatedHardwareStandardTypeIndex", 2); }
            set { WriteValueToConfigSettings("SimulatedHardwareStandardTypeIndex", XmlConvert.ToString(value)); }
        }

        // The alarm table for machine control
        public string VibControlAlarmTable
        {
            get { return ReadValueFromConfigSettings("VibControlAlarmTable", ""); }
            set { WriteValueToConfigSettings("VibControlAlarmTable", value); RegistryItem.SetSettingsToReg("VibControlAlarmTable", value); }
        }

        public bool SaveTransducerInfo
        {
            // Defaults to true. The setter writes "1" or "0", which the bool reader accepts
            // through its integer branch.
            get { return ReadEntryAsBool("SaveTransducerInfo", true); }
            set
            {
                string valueAsString = "0";

                if (value)
                {
                    valueAsString = "1";
                }

                WriteValueToConfigSettings("SaveTransducerInfo", valueAsString);
                RegistryItem.SetSettingsToReg("SaveTransducerInfo", valueAsString);
            }
        }

        public bool AcquisitionLoggingEnabled
        {
            get
            {
                // Only a stored 1 counts as enabled. The setter writes 1 or 0.
                return ReadEntryAsInt("AnalyserLoggingFlag", 0) == 1;
            }
            set
            {
                // Convert.ToInt32 gives 1 for true and 0 for false.
                WriteValueToConfigSettings("AnalyserLoggingFlag", Convert.ToInt32(value).ToString());
                RegistryItem.SetSettingsToReg("AnalyserLoggingFlag", Convert.ToInt32(value).ToString());
            }
        }

        // The flag for showing message boxes
        public bool OptionShowMessageBoxOnErrors
        {
            // Defaults to true; file only.
            get { return ReadEntryAsBool("ShowMessageBoxOnErrors", true); }
            set
            {
                WriteValueToConfigSettings("ShowMessageBoxOnErrors", XmlConvert.ToString(value));
            }
        }

        public string CurrentHardware
        {
            get { return ReadValueFromConfigSettings("CurrentHardware", ""); }
            set { WriteValueToConfigSettings("CurrentHardware", value); RegistryItem.SetSettingsToReg("CurrentHardware", value); }
        }

        public int WaterfallDataSave
        {
            // Read-only, default 0.
            get { return ReadEntryAsInt("WaterfallDataSave", 0); }
        }

        public string ProgramPath
        {
            // Read-only; ChangeConfigSettingsValues compares it with the registry binaries path.
            get { return ReadValueFromConfigSettings("ProgramPath", ""); }
        }

        public string ConfigPath
        {
            // Read-only; it supplies the old common user path in ChangeConfigSettingsValues.
            get { return ReadValueFromConfigSettings("ConfigPath", ""); }
        }

        public string ReportingPath
        {
            // The file key is Reporting.
            get { return ReadValueFromConfigSettings("Reporting", ""); }
        }

        // Owner of the PC
        public string RegisteredOrganization
        {
            get { return ReadValueFromConfigSettings("RegisteredOrganization", ""); }
        }

        public string RegisteredOwner
        {
            get { return ReadValueFromConfigSettings("RegisteredOwner", ""); }
        }

        public void UpdateRegisteredOwner(string name)
        {
            // The RegisteredOwner property is read-only, so this method is its write path; nothing
            // goes to the registry.
            WriteValueToConfigSettings("RegisteredOwner", name);
        }

        public string WAVExportFormat
        {
            get { return ReadValueFromConfigSettings("WAVExportFormat", ""); }
            set { WriteValueToConfigSettings("WAVExportFormat", value); }
        }

        public string WAVExportUnit
        {
            // Default "EU", while the import unit defaults to "V".
            get { return ReadValueFromConfigSettings("WAVExportUnit", "EU"); }
            set { WriteValueToConfigSettings("WAVExportUnit", value); }
        }

        public string WAVFileOption
        {
            get { return ReadValueFromConfigSettings("WAVFileOption", ""); }
            set { WriteValueToConfigSettings("WAVFileOption", value); }
        }

        public string WAVImportUnit
        {
            get { return ReadValueFromConfigSettings("WAVImportUnit", "V"); }
            set { WriteValueToConfigSettings("WAVImportUnit", value); }
        }
        #endregion

        #region Eingabe in Project --> Acquisition Settings

        public int AcquisitionConnectionPort
        {
            // Integer default 0 from the Acquisition node; file only.
            get { return ReadNodeEntryAsInt("Acquisition", "ConnectionPort", 0); }
            set
            {
                WriteValueToConfigSettingsNode("Acquisition", "ConnectionPort", XmlConvert.ToString(value));
            }
        }
        #endregion

        #region Eingabe in Project --> ProjectBrowser Configuration
        // Project Browser configuration variables (the project browser is explorer-style tree view of the project data base)
        // as of 09=2011 the browser is selectable between "read" and "update" mode by the user
        // as of 09-2011 the user can choose between 0 = by channel, 1 = by detector, 2 = by acquisition mode, 3 = by date

        public int ProjectBrowserDefaultGrouping
        {
            // Default 0; any stored integer is returned as it is.
            get { return ReadEntryAsInt("ProjectBrowserDefaultGrouping", 0); }
            set { WriteValueToConfigSettings("ProjectBrowserDefaultGrouping", XmlConvert.ToString(value)); }
        }
        #endregion

        #region Eingabe in Project --> GPS

        public bool OptionGpsLogging
        {
            // Read from the GPS node with the default true; file only.
            get { return ReadNodeEntryAsBool("GPS", "Logging", true); }
            set
            {
                WriteValueToConfigSettingsNode("GPS", "Logging", XmlConvert.ToString(value));
            }
        }

        public bool GPSStatusPanelVisible
        {
            get { return ReadEntryAsInt("GPSStatusPanelVisible", 1) == 1; }
            // Written below Acquisition, not the GPS node, while the getter reads any entry with
            // this name anywhere in the file.
            set { WriteValueToConfigSettingsNode("Acquisition", "GPSStatusPanelVisible", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("GPSStatusPanelVisible", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool GPSStatusButtonUserChecked
        {
            get { return ReadEntryAsInt("GPSStatusButtonUserChecked", 1) == 1; }
            set { WriteValueToConfigSettingsNode("Acquisition", "GPSStatusButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); RegistryItem.SetAcquisitionToReg("GPSStatusButtonUserChecked", XmlConvert.ToString(value ? 1 : 0)); }
        }

        public bool GPSActivated
        {
            get { return ReadNodeEntryAsBool("GPS", "Activated", false); }
            set { WriteValueToConfigSettingsNode("GPS", "Activated", XmlConvert.ToString(value)); }
        }

        public bool GPSConnected
        {
            get { return ReadNodeEntryAsBool("GPS", "Connected", false); }
            set { WriteValueToConfigSettingsNode("GPS", "Connected", XmlConvert.ToString(value)); }
        }

        public bool CANBusActivated
        {
            get { return ReadNodeEntryAsBool("CANBus", "Activated", false); }
            set { WriteValueToConfigSettingsNode("CANBus", "Activated", XmlConvert.ToString(value)); }
        }

        public bool CANBusConnected
        {
            get { return ReadNodeEntryAsBool("CANBus", "Connected", false); }
            set { WriteValueToConfigSettingsNode("CANBus", "Connected", XmlConvert.ToString(value)); }
        }

        public bool IsCANBusSimulatedMode
        {
            get { return ReadNodeEntryAsBool("CANBus", "IsSimulatedMode", false); }
            set { WriteValueToConfigSettingsNode("CANBus", "IsSimulatedMode", XmlConvert.ToString(value)); }
        }

        public string GPSPortName
        {
            // No fallback: a missing key returns "", and a missing GPS node also shows a message
            // box.
            get { return ReadValueFromConfigSettingsNode("GPS", "PortName"); }
            set { WriteValueToConfigSettingsNode("GPS", "PortName", value); }
        }

        public int GPSBaudRate
        {
            // Default 0 when the key is missing.
            get { return ReadNodeEntryAsInt("GPS", "BaudRate", 0); }
            set { WriteValueToConfigSettingsNode("GPS", "BaudRate", XmlConvert.ToString(value)); }
        }

        public int OptionGpsDisplayFormat
        {
            get { return ReadNodeEntryAsInt("GPS", "DisplayFormat", 1); }
            set { WriteValueToConfigSettingsNode("GPS", "DisplayFormat", XmlConvert.ToString(value)); }
        }

        public string OptionGpsVelocityUnit
        {
            // The default unit text is "km/h"; the altitude unit defaults to "m".
            get { return ReadValueFromConfigSettingsNode("GPS", "VelocityUnit", "km/h"); }
            set
            {
                WriteValueToConfigSettingsNode("GPS", "VelocityUnit", value);
            }
        }

        public string OptionGpsAltitudeUnit
        {
            get { return ReadValueFromConfigSettingsNode("GPS", "AltitudeUnit", "m"); }
            set
            {
                WriteValueToConfigSettingsNode("GPS", "AltitudeUnit", value);
            }
        }

        public string OptionPPUseCurrentTimeAsMeasurementTime
        {
            get { return ReadValueFromConfigSettings("OptionPPUseCurrentTimeAsMeasurementTime", "0"); }
            set { WriteValueToConfigSettings("OptionPPUseCurrentTimeAsMeasurementTime", value); RegistryItem.SetSettingsToReg("OptionPPUseCurrentTimeAsMeasurementTime", value); }
        }

        public bool GUISpecialManualVersion
        {
            // Read-only, default false.
            get { return ReadEntryAsBool("GUISpecialManualVersion", false); }
        }

        public bool AutoCheckForUpdates
        {
            get { return ReadEntryAsBool("AutoCheckForUpdates", false); }
            // Written as "1" or "0", which ReadEntryAsBool accepts through its integer branch.
            set { WriteValueToConfigSettings("AutoCheckForUpdates", Convert.ToInt32(value).ToString()); }
        }
        #endregion

        #region MODAL DOF THRESHOLDS

        /// <summary>
        /// Modal analysis settings. Every property reads and writes through the shared Current
        /// instance, so it uses the same settings file. The grouping nodes differ per property:
        /// MDOF, PoleSelectionViewable, StabilityCriteria, PropertiesThresholds,
        /// AutomaticPoleSelectionConfiguration, CriteriaWeightsEMA and CriteriaWeightsOMA.
        /// </summary>
        public class MDOFXml
        {
            /// <summary>
            /// Used only by the first two properties; the others name their nodes directly.
            /// </summary>
            private const string key = "MDOF";

            public bool ActivateAutomatedPoleSelection
            {
                // As a nested class, MDOFXml may call the private typed readers of XMLUse on
                // Current.
                get { return Current.ReadNodeEntryAsBool(key, "ActivateAutomatedPoleSelection", true); }
                set { Current.WriteValueToConfigSettingsNode(key, "ActivateAutomatedPoleSelection", XmlConvert.ToString(value)); }
            }

            public bool ShowSynthesis
            {
                get { return Current.ReadNodeEntryAsBool(key, "ShowSynthesis", true); }
                set { Current.WriteValueToConfigSettingsNode(key, "ShowSynthesis", XmlConvert.ToString(value)); }
            }


            public bool StabilityLevelNewPole
            {
                // All six PoleSelectionViewable flags default to true and are kept in the file
                // only.
                get { return Current.ReadNodeEntryAsBool("PoleSelectionViewable", "StabilityLevelNewPole", true); }
                set { Current.WriteValueToConfigSettingsNode("PoleSelectionViewable", "StabilityLevelNewPole", XmlConvert.ToString(value)); }
            }

            public bool StabilityLevelFrequency
            {
                get { return Current.ReadNodeEntryAsBool("PoleSelectionViewable", "StabilityLevelFrequency", true); }
                set { Current.WriteValueToConfigSettingsNode("PoleSelectionViewable", "StabilityLevelFrequency", XmlConvert.ToString(value)); }
            }

            public bool StabilityLevelFrequencyDamping
            {
                get { return Current.ReadNodeEntryAsBool("PoleSelectionViewable", "StabilityLevelFrequencyDamping", true); }
                set { Current.WriteValueToConfigSettingsNode("PoleSelectionViewable", "StabilityLevelFrequencyDamping", XmlConvert.ToString(value)); }
            }

            public bool StabilityLevelFrequencyVector
            {
                get { return Current.ReadNodeEntryAsBool("PoleSelectionViewable", "StabilityLevelFrequencyVector", true); }
                set { Current.WriteValueToConfigSettingsNode("PoleSelectionViewable", "StabilityLevelFrequencyVector", XmlConvert.ToString(value)); }
            }

            public bool StabilityLevelStable
            {
                get { return Current.ReadNodeEntryAsBool("PoleSelectionViewable", "StabilityLevelStable", true); }
                set { Current.WriteValueToConfigSettingsNode("PoleSelectionViewable", "StabilityLevelStable", XmlConvert.ToString(value)); }
            }

            public bool StabilityLevelSelection
            {
                get { return Current.ReadNodeEntryAsBool("PoleSelectionViewable", "StabilityLevelSelection", true); }
                set { Current.WriteValueToConfigSettingsNode("PoleSelectionViewable", "StabilityLevelSelection", XmlConvert.ToString(value)); }
            }

            // Stability criteria
            public double DampMin
            {
                get { return Current.ReadNodeEntryAsDouble("StabilityCriteria", "DampMin", 0.0); }
                // Stability criteria are written to the file and also mirrored into the registry,
                // unlike the threshold and weight values below.
                set { string c = "DampMin"; string v = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Current.WriteValueToConfigSettingsNode("StabilityCriteria", c, v); RegistryItem.SetMDOFToReg(c, v); }
            }

            public double DampMax
            {
                // Default 0.05, while the tolerances below default to 0.01.
                get { return Current.ReadNodeEntryAsDouble("StabilityCriteria", "DampMax", 0.05); }
                set { string c = "DampMax"; string v = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Current.WriteValueToConfigSettingsNode("StabilityCriteria", c, v); RegistryItem.SetMDOFToReg(c, v); }
            }

            public double DampTolerance
            {
                get { return Current.ReadNodeEntryAsDouble("StabilityCriteria", "DampTolerance", 0.01); }
                set { string c = "DampTolerance"; string v = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Current.WriteValueToConfigSettingsNode("StabilityCriteria", c, v); RegistryItem.SetMDOFToReg(c, v); }
            }

            public double FreqTolerance
            {
                get { return Current.ReadNodeEntryAsDouble("StabilityCriteria", "FreqTolerance", 0.01); }
                set { string c = "FreqTolerance"; string v = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Current.WriteValueToConfigSettingsNode("StabilityCriteria", c, v); RegistryItem.SetMDOFToReg(c, v); }
            }

            public double VectTolerance
            {
                get { return Current.ReadNodeEntryAsDouble("StabilityCriteria", "VectTolerance", 0.01); }
                set { string c = "VectTolerance"; string v = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Current.WriteValueToConfigSettingsNode("StabilityCriteria", c, v); RegistryItem.SetMDOFToReg(c, v); }
            }

            // Modal properties thresholds
            public double MPDCriticalThreshold
            {
                // Thresholds are written with the invariant culture to the file only. Each
                // critical and bad pair is two independent entries, and no ordering between them
                // is enforced here.
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "MPDCriticalThreshold", 10.0); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "MPDCriticalThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double MPDBadThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "MPDBadThreshold", 20.0); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "MPDBadThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double MPCCriticalThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "MPCCriticalThreshold", 0.9); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "MPCCriticalThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double MPCBadThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "MPCBadThreshold", 0.8); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "MPCBadThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double MIFCriticalThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "MIFCriticalThreshold", 0.9); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "MIFCriticalThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double MIFBadThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "MIFBadThreshold", 0.8); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "MIFBadThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double MOVCriticalThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "MOVCriticalThreshold", 0.9); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "MOVCriticalThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double MOVBadThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "MOVBadThreshold", 0.8); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "MOVBadThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            // FRF thresholds
            public double FRFCorrelationCriticalThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "FRFCorrelationCriticalThreshold", 0.95); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "FRFCorrelationCriticalThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double FRFCorrelationBadThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "FRFCorrelationBadThreshold", 0.9); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "FRFCorrelationBadThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double FRFLSECriticalThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "FRFLSECriticalThreshold", 0.05); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "FRFLSECriticalThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double FRFLSEBadThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("PropertiesThresholds", "FRFLSEBadThreshold", 0.1); }
                set { Current.WriteValueToConfigSettingsNode("PropertiesThresholds", "FRFLSEBadThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            // Auto mode Thresholds
            public double MACThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("AutomaticPoleSelectionConfiguration", "MACThreshold", 0.9); }
                set { Current.WriteValueToConfigSettingsNode("AutomaticPoleSelectionConfiguration", "MACThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SynthesisThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("AutomaticPoleSelectionConfiguration", "SynthesisThreshold", 0.005); }
                set { Current.WriteValueToConfigSettingsNode("AutomaticPoleSelectionConfiguration", "SynthesisThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double WildcardThreshold
            {
                get { return Current.ReadNodeEntryAsDouble("AutomaticPoleSelectionConfiguration", "WildcardThreshold", 0.1); }
                set { Current.WriteValueToConfigSettingsNode("AutomaticPoleSelectionConfiguration", "WildcardThreshold", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double NthOfMaximalPoles
            {
                // Read as a double even though the default 6 is a whole number.
                get { return Current.ReadNodeEntryAsDouble("AutomaticPoleSelectionConfiguration", "NthOfMaximalPoles", 6); }
                set { Current.WriteValueToConfigSettingsNode("AutomaticPoleSelectionConfiguration", "NthOfMaximalPoles", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double FactorMaxValueBuildingModesets
            {
                get { return Current.ReadNodeEntryAsDouble("AutomaticPoleSelectionConfiguration", "FactorMaxValueBuildingModesets", 3); }
                set { Current.WriteValueToConfigSettingsNode("AutomaticPoleSelectionConfiguration", "FactorMaxValueBuildingModesets", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double FactorMaxValueFinalPoleSelection
            {
                get { return Current.ReadNodeEntryAsDouble("AutomaticPoleSelectionConfiguration", "FactorMaxValueFinalPoleSelection", 1); }
                set { Current.WriteValueToConfigSettingsNode("AutomaticPoleSelectionConfiguration", "FactorMaxValueFinalPoleSelection", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public int MaxNumberOfAllowedResets
            {
                // Read through the int node reader with the default 3, so a stored "true" or
                // "false" would be rewritten as "1" or "0".
                get { return Current.ReadNodeEntryAsInt("AutomaticPoleSelectionConfiguration", "MaxNumberOfAllowedResets", 3); }
                // int.ToString with the invariant culture writes plain digits.
                set { Current.WriteValueToConfigSettingsNode("AutomaticPoleSelectionConfiguration", "MaxNumberOfAllowedResets", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public bool UseOnlyStablePoles
            {
                get { return Current.ReadNodeEntryAsBool("AutomaticPoleSelectionConfiguration", "UseOnlyStablePoles", false); }
                // bool.ToString produces "True" or "False" regardless of the format provider, and
                // ReadNodeEntryAsBool accepts both spellings.
                set { Current.WriteValueToConfigSettingsNode("AutomaticPoleSelectionConfiguration", "UseOnlyStablePoles", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            // Summation Method Variance Criteria EMA
            public double SMVC_EMA_MPC
            {
                // The EMA and OMA weights use the same key names in different nodes. For example,
                // MPC is read from CriteriaWeightsEMA here and from CriteriaWeightsOMA below.
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "MPC", 3); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "MPC", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_MPD
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "MPD", 2); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "MPD", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_MIF
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "MIF", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "MIF", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_MTN
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "MTN", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "MTN", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_MTNModalOrder
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "MTNModalOrder", 2); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "MTNModalOrder", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_MOV
            {
                // The MOV and MSF weights exist only for EMA; the OMA group has no counterpart.
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "MOV", 1.5); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "MOV", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_DistanceFrequency
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "DistanceFrequency", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "DistanceFrequency", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_DistanceDamping
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "DistanceDamping", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "DistanceDamping", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_DistanceComplexEigenvalue
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "DistanceComplexEigenvalue", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "DistanceComplexEigenvalue", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_MAC
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "MAC", 1.0); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "MAC", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_DistanceMTN
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "DistanceMTN", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "DistanceMTN", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_EMA_MSF
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsEMA", "MSF", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsEMA", "MSF", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            // Summation Method Variance Criteria OMA
            public double SMVC_OMA_MPC
            {
                // The OMA defaults differ from EMA for MIF (3 against 1), MAC (3 against 1.0) and
                // DistanceComplexEigenvalue (2.0 against 1).
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "MPC", 3); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "MPC", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_MPD
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "MPD", 2); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "MPD", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_MIF
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "MIF", 3); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "MIF", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_MTN
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "MTN", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "MTN", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_MTNModalOrder
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "MTNModalOrder", 2); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "MTNModalOrder", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_DistanceFrequency
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "DistanceFrequency", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "DistanceFrequency", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_DistanceDamping
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "DistanceDamping", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "DistanceDamping", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_DistanceComplexEigenvalue
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "DistanceComplexEigenvalue", 2.0); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "DistanceComplexEigenvalue", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_MAC
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "MAC", 3); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "MAC", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }

            public double SMVC_OMA_DistanceMTN
            {
                get { return Current.ReadNodeEntryAsDouble("CriteriaWeightsOMA", "DistanceMTN", 1); }
                set { Current.WriteValueToConfigSettingsNode("CriteriaWeightsOMA", "DistanceMTN", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            }
        }

        /// <summary>
        /// One MDOFXml instance per XMLUse. Its members always go through Current, not through this
        /// instance.
        /// </summary>
        public MDOFXml MDOF { get; } = new MDOFXml();

        #endregion
    }
}
