namespace ELSAVIO.Common
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Xml.Linq;
  using ELSAVIO.Common.Logging;

  /// <summary>
  /// Defines the <see cref="CNetRegistry" />
  /// </summary>
  public class CNetRegistry
  {
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="CNetRegistry"/> class.
    /// </summary>
    public CNetRegistry() {}
    #endregion

    #region Properties
    /// <summary>
    /// Gets the RegistryXmlProgID
    /// </summary>
    public string RegistryXmlProgID
    {
      get { return _RegistryXmlProgID; }
    }

    /// <summary>
    /// Gets the Default application for registry settings
    /// </summary>
    public string DefaultRegistryEntry
    {
      get { return _DefaultRegistryEntry; }
    }

    #endregion

    /// <summary>
    /// The DeleteAllEntries
    /// </summary>
    /// <param name="RegistryPath">The RegistryPath<see cref="string"/></param>
    /// <returns>The <see cref="bool"/></returns>
    public bool DeleteAllEntries(string RegistryPath)
    {
      bool lRetVal = false;

      if (string.IsNullOrEmpty(RegistryPath))
      {
        Logger.Error($"<Main> - DeleteAllEntries RegistryPath invalid: {RegistryPath}");
        return false;
      }

      try
      {
        // The key is opened only to test for it, so a missing tree counts as success;
        // DeleteSubKeyTree would throw on a missing key.
        if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryPath) != null)
          Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(RegistryPath);

        lRetVal = true;
      }
      catch (Exception lexcep)
      {
        Logger.Error($"<Main> - DeleteAllEntries Excpetion: {lexcep}");
      }

      return lRetVal;
    }

    /// <summary>
    /// The LoadFromXml
    /// </summary>
    /// <param name="XmlFilename">The XmlFilename<see cref="string"/></param>
    /// <returns>The <see cref="bool"/></returns>
    public bool LoadFromXml(string XmlFilename)
    {
      bool lRetVal = false;
      dynamic lRegistryXmlProvider = null;

      if (!string.IsNullOrEmpty(XmlFilename))
      {
        // A null provider is logged, and false is returned; the provider is released below whether
        // or not the load succeeded.
        lRegistryXmlProvider = CNetComFunctions.CreateX86ComLibrary(RegistryXmlProgID, out int _);

        if (lRegistryXmlProvider == null)
        {
          string lmsg = string.Format("LoadFromXml [{0}] -> failed", RegistryXmlProgID);
          Logger.Error($"<CNetRegistry> {lmsg}");
        }
        else
        {
          try
          {
            lRetVal = (bool)lRegistryXmlProvider.LoadFromXml(XmlFilename);
          }
          catch (Exception exp)
          {
            Logger.Error($@"Exception in LoadFromXml load {XmlFilename} {exp}!");
            lRetVal = false;
          }
        }
      }

      if (lRegistryXmlProvider != null)
      {
        CNetComFunctions.ReleaseX86ComLibrary(lRegistryXmlProvider);
      }

      return lRetVal;
    }

    /// <summary>
    /// The StaticSettingsXmlFile
    /// </summary>
    public string StaticSettingsXmlFile
    {
      get { return Path.Combine(RegistryItem.ConfigDefaultPath, _StaticSettingsXml); }
    }

    /// <summary>
    /// The ToolbarsXmlFile
    /// </summary>
    public string ToolbarsXmlFile
    {
      get { return Path.Combine(RegistryItem.ConfigDefaultPath, _ToolbarsXml); }
    }

    /// <summary>
    /// The AcquisitionConfigXmlFile
    /// </summary>
    public string AcquisitionConfigXmlFile
    {
      get { return Path.Combine(RegistryItem.ConfigDefaultPath, _AcquisitionConfigXml); }
    }

    /// <summary>
    /// The ConfigSettingsXmlFile
    /// </summary>
    public string ConfigSettingsXmlFile
    {
      get { return Path.Combine(RegistryItem.UserDataConfigPath, _ConfigSettingsXml); }
    }

    /// <summary>
    /// The UnitTableDBDefault
    /// </summary>
    public string UnitTableDBDefault
    {
      get { return Path.Combine(RegistryItem.ConfigDefaultPath, _UnitTableDB); }
    }
    /// <summary>
    /// The UnitTableDBUser
    /// </summary>
    public string UnitTableDBUser
    {
      get { return Path.Combine(RegistryItem.UserDataConfigPath, _UnitTableDB); }
    }
    /// <summary>
    /// The IsUnitTableDBUserExisting
    /// </summary>
    public bool IsUnitTableDBUserExisting
    {
      get { return File.Exists(UnitTableDBUser); }
    }
    /// <summary>
    /// The IsStaticSettingsExisting
    /// </summary>
    public bool IsStaticSettingsExisting
    {
      get { return File.Exists(StaticSettingsXmlFile); }
    }
    /// <summary>
    /// The IsConfigSettingsExisting
    /// </summary>
    public bool IsConfigSettingsExisting
    {
      get { return File.Exists(ConfigSettingsXmlFile); }
    }


    /// <summary>
    /// Gets the ApplicationBinariesPath
    /// </summary>
    public string ApplicationBinariesPath
    {
      get
      {
        // Path.Combine inserts no separator here because the base path always ends with a
        // backslash, e.g. "C:\App\" gives "C:\App\System\".
        string lPath = Path.Combine(ApplicationBasePath, "System");

        if (!lPath.EndsWith(@"\"))
        {
          lPath = lPath + @"\";
        }

        return lPath;
      }
    }

    /// <summary>
    /// Gets the ApplicationBasePath
    /// </summary>
    public string ApplicationBasePath
    {
      get
      {
        string lPath = AppDomain.CurrentDomain.BaseDirectory;

        if (!lPath.EndsWith(@"\"))
        {
          lPath = lPath + @"\";
        }

        return lPath;
      }
    }

    /// <summary>
    /// The IsValidPathConfigured
    /// </summary>
    /// <param name="XmlFilename">The XmlFilename<see cref="string"/></param>
    /// <returns>The <see cref="bool"/></returns>
    public bool IsValidPathConfigured(string XmlFilename)
    {
      bool lRetVal = true;
      string currentXmLText = string.Empty;

      // All three early exits return true, so a missing, empty or unreadable file counts as
      // already valid after the message is shown.
      if (string.IsNullOrEmpty(XmlFilename))
      {
        System.Windows.Forms.MessageBox.Show($"<ConfigureValidPath> - Invalid file: {XmlFilename}");
        return lRetVal;
      }

      if (!File.Exists(XmlFilename))
      {
        System.Windows.Forms.MessageBox.Show($"<ConfigureValidPath> - File does not exist: {XmlFilename}");
        return lRetVal;
      }

      currentXmLText = File.ReadAllText(XmlFilename);

      if (string.IsNullOrEmpty(currentXmLText))
      {
        System.Windows.Forms.MessageBox.Show($"<ConfigureValidPath> - Cannot read: {XmlFilename}");
        return lRetVal;
      }

      // Any placeholder key still in the raw text means the file has not been converted; the first
      // hit is enough to return false.
      foreach (var key in _ConfigurationKeys.Keys)
      {
        if (currentXmLText.IndexOf(key) >= 0)
        {
          lRetVal = false;
          break;
        }
      }

      return lRetVal;
    }

    /// <summary>
    /// The AddMissing
    /// </summary>
    public void AddMissing()
    {

      Stopwatch sw = new Stopwatch();
      sw.Start();
      try
      {

        // Both files are loaded fresh on each call and the fields are nulled afterwards, so
        // nothing from an earlier run carries over; only the config document is saved back.
        _xmlDocConfig = XElement.Load(ConfigSettingsXmlFile);
        _xmlDocStatic = XElement.Load(StaticSettingsXmlFile);

        // First() throws if the static file has no k element named "Settings", and
        // Attribute("name").Value throws on any k element without a name; both end in the catch
        // below.
        XElement parent = _xmlDocStatic.DescendantsAndSelf("k").Where(e => e.Attribute("name").Value == "Settings").First();//get all k-elements where attribute name "settings" == text
        // DefaultIfEmpty(null) lets a config file without the Settings element give null instead
        // of throwing.
        XElement configParent = _xmlDocConfig.DescendantsAndSelf(parent.Name).Where(e => e.Attribute("name").Value == parent.Attribute("name").Value.ToString()).DefaultIfEmpty(null).First();//get all k-elements where attribute name "settings" == text

        // CompareElement returns true only when the config has no matching Settings element at
        // all; missing children are added inside it and do not change the result.
        if (CompareElement(parent, configParent))
          Logger.Error("Static settings wrong!!");
       
        _xmlDocConfig.Save(ConfigSettingsXmlFile);
      }

      catch (Exception e)
      {
        Logger.ErrorWithMessageBox(e);
      }
      _xmlDocStatic = null;
      _xmlDocConfig = null;
      sw.Stop();
      Logger.Debug(string.Format($"({sw.Elapsed:mm\\.ss\\.fff} sec) {nameof(AddMissing)}()"));
    }

    /// <summary>
    /// The CompareElement
    /// </summary>
    /// <param name="elem">The elem<see cref="XElement"/></param>
    /// <param name="elemConf">The elemConf<see cref="XElement"/></param>
    /// <returns>The <see cref="bool"/></returns>
    private bool CompareElement(XElement elem, XElement elemConf)
    {
      // The lookup searches all descendants of elemConf, not just direct children, so a matching
      // name at any depth counts as present. A null elemConf throws here.
      elemConf = elemConf.DescendantsAndSelf(elem.Name).Where(e => e.Attribute("name").Value == elem.Attribute("name").Value.ToString()).DefaultIfEmpty(null).First();

      if (elemConf == null)
        return true;

      // Each static child that has no counterpart under the matched config element is copied in
      // whole, after its placeholders are filled.
      foreach (XElement curElem in elem.Elements())//go trough static settings
      {
        if (CompareElement(curElem, elemConf))
        {
          CheckAndReplaceCompleteNode(curElem);
          // Adding an element that already has a parent makes XLinq add a copy, so the static tree
          // keeps its own node.
          elemConf.Add(curElem);
        }
      }

      return false;
    }

    private void CheckAndReplaceCompleteNode(XElement node)
    {
      try
      {
        // Replacement runs on this node first; children are only visited when it has child
        // elements.
        if (CheckAndReplace(node))//node with values  adds rootpath if necessary
        {
          foreach (XElement curNode in node.Elements()) // goes to next element
          {
            // Each child is replaced here and then passed to the recursive call, which replaces it
            // a second time; after the first pass no placeholder text is left, so the second pass
            // changes nothing.
            if (CheckAndReplace(curNode))//node with values  adds rootpath if necessary
            {
              CheckAndReplaceCompleteNode(curNode);
            }
          }
        }
      }
      catch (Exception e)
      {
        Logger.Error(e);
      }
    }

    private bool CheckAndReplace(XElement node)
    {
      if (node.Attribute("value") != null)
      {
        string curText = node.Attribute("value").Value;
        if (!string.IsNullOrEmpty(curText))
        {
          foreach (KeyValuePair<string, string> pair in _ConfigurationKeys) // replace curText in Element
          {
            // The keys are stored in escaped form for raw file text, while XLinq attribute values
            // are already unescaped, so "&lt;BasePath&gt;" becomes "<BasePath>" before matching.
            string currentValue = pair.Key.Replace("&lt;", "<").Replace("&gt;", ">");
            curText = curText.Replace(currentValue, pair.Value);
          }
          node.Attribute("value").Value = curText;
        }
      }
      // The return value only controls recursion, not whether anything was replaced.
      if (node.HasElements)//go to next Subnode
        return true;
      else//do nothing
        return false;
    }
    /// <summary>
    /// The ClearElements
    /// </summary>
    private void ClearElements()
    {
      string retVal = string.Empty;
      _xmlDocConfig = XElement.Load(ConfigSettingsXmlFile);
      _xmlDocStatic = XElement.Load(StaticSettingsXmlFile);

      XElement staticParent = _xmlDocStatic.DescendantsAndSelf("k").Where(e => e.Attribute("name").Value == "Settings").First();//get all k-elements where attribute name "settings"
      XElement configParent = _xmlDocConfig.DescendantsAndSelf("k").Where(e => e.Attribute("name").Value == "Settings").First();//get all k-elements where attribute name "settings"
      List<XElement> tempDelList = new List<XElement>();

      // Config entries whose name is not a direct child of the static Settings element are
      // collected and removed afterwards, because removing while enumerating Elements() would
      // break the loop.
      foreach (XElement configNode in configParent.Elements())
      {
        XElement staticNode = staticParent.Elements().Where(e => e.Attribute("name").Value == configNode.Attribute("name").Value.ToString()).DefaultIfEmpty(null).First();

        if (staticNode == null)
        {
          // Attribute("value").Value throws if the entry has no value attribute.
          string entry = configNode.Attribute("name").Value + ": " + configNode.Attribute("value").Value;
          tempDelList.Add(configNode);
          Logger.Error(@"Removed " + configNode.Attribute("name").Value + ": " + configNode.Attribute("value").Value + " in " + "Settings");
          retVal = retVal + entry + "\n";
        }
      }

      foreach (XElement delElems in tempDelList)
      {
        delElems.Remove();
      }
      _xmlDocConfig.Save(ConfigSettingsXmlFile);
      _xmlDocStatic = null;
      _xmlDocConfig = null;
      // The message is only shown when at least one entry was removed.
      if (!string.IsNullOrEmpty(retVal))
      {
        retVal += "\nThese options are set to default!\n (Please use Options to configure them if necessary)";
        TopmostMessageBox.Show(retVal, "Options");
      }
    }


    #region Helper methods
    /// <summary>
    /// The IsFileExisting
    /// </summary>
    /// <param name="Filename">The Filename<see cref="string"/></param>
    /// <returns>The <see cref="bool"/></returns>
    public static bool IsFileExisting(string Filename)
    {
      bool lRetVal = false;
      string[] lFilenames;

      // Every file in the directory is listed and compared without regard to case; a Filename
      // without a directory part makes GetDirectoryName return an empty string, and GetFiles then
      // throws.
      lFilenames = Directory.GetFiles(Path.GetDirectoryName(Filename), "*.*");
      foreach (var lFileX in lFilenames)
      {
        if (lFileX.ToLower() == Filename.ToLower())
        {
          lRetVal = true;
        }
      }

      return lRetVal;
    }

    /// <summary>
    /// The ConfigureValidPaths
    /// </summary>
    /// <param name="XmlFilename">The XmlFilename<see cref="string"/></param>
    /// <returns>The <see cref="bool"/></returns>
    public bool ConfigureValidPaths(string XmlFilename)
    {
      bool lRetVal = false;
      string basePath = string.Empty;
      string commonUserPath = string.Empty;
      string currentXmLText = string.Empty;

      if (string.IsNullOrEmpty(XmlFilename))
      {
        Logger.Error($"<ConfigureValidPath> - Invalid file: {XmlFilename}");
        System.Windows.Forms.MessageBox.Show($"<ConfigureValidPath> - Invalid file: {XmlFilename}");
        return lRetVal;
      }

      if (!File.Exists(XmlFilename))
      {
        Logger.Error($"<ConfigureValidPath> - File does not exist: {XmlFilename}");
        System.Windows.Forms.MessageBox.Show($"<ConfigureValidPath> - File does not exist: {XmlFilename}");
        return lRetVal;
      }

      try
      {
        Logger.Info($"<ConfigureValidPath> - Convert file: {XmlFilename}");
        currentXmLText = File.ReadAllText(XmlFilename);
        if (!string.IsNullOrEmpty(currentXmLText))
        {
          foreach (KeyValuePair<string, string> item in _ConfigurationKeys)
          {
            // Replacement works on the raw text, where placeholders appear in escaped form, so the
            // keys keep their escaped spelling. The values are escaped as well, so characters such
            // as & in a path stay well-formed for the parse below.
            currentXmLText = currentXmLText.Replace(item.Key, System.Security.SecurityElement.Escape(item.Value));
          }

          // Parsing before saving means text that is not well-formed XML is never written;
          // PreserveWhitespace keeps the original layout.
          var xmlDocLayout = XDocument.Parse(currentXmLText, LoadOptions.PreserveWhitespace);
          xmlDocLayout.Save(XmlFilename);
          Logger.Info($"<ConfigureValidPath> - Convert file completed: {XmlFilename}");
          lRetVal = true;
        }
      }
      catch (Exception exp)
      {
        Logger.Error(exp);
      }

      return lRetVal;
    }

    #endregion

    #region FIELDS

    /// <summary>
    /// Defines the _StaticSettingsXml
    /// </summary>
    private const string _StaticSettingsXml = @"mpNetStaticSettings.xml";

    /// <summary>
    /// Defines the _ToolbarsXml
    /// </summary>
    private const string _ToolbarsXml = @"mpNetMainframeToolbars.xml";
    /// <summary>
    /// Defines the _AcquisitionConfigXml
    /// </summary>
    private const string _AcquisitionConfigXml = @"mpAcquisitionConfig.xml";

    /// <summary>
    /// Defines the _ConfigSettingsXml
    /// </summary>
    private const string _ConfigSettingsXml = @"mpNetConfigSettings.xml";

    /// <summary>
    /// Defines the _RegistryXmlProgID
    /// </summary>
    private const string _RegistryXmlProgID = @"mpNetRegistryXml.Layer";

    /// <summary>
    /// Defines the _UnitTableDB
    /// </summary>
    private const string _UnitTableDB = @"UnitTable.db.ut";

    /// <summary>
    /// Defines the _DefaultRegistryEntry
    /// </summary>
    private const string _DefaultRegistryEntry = @"Software\m+p international\SmartOffice";

    private XElement _xmlDocConfig;
    private XElement _xmlDocStatic;


    #endregion



    #region Paths
    /// <summary>
    /// Each instance reads the RegistryItem values once, when it is built, so later changes to them
    /// are not seen by that instance.
    /// </summary>
    private readonly Dictionary<string, string> _ConfigurationKeys = new Dictionary<string, string>()
    {
          { @"&lt;BasePath&gt;",RegistryItem.BasePath}
        , { @"&lt;BinariesPath&gt;" , RegistryItem.BinariesPath}
        , { @"&lt;CommonUserPath&gt;" , RegistryItem.CommonUserPath}
        , { @"&lt;RegisteredOrganization&gt;" , RegistryItem.RegisteredOrganization}
        , { @"&lt;RegisteredOwner&gt;" , RegistryItem.RegisteredOwner}
    };

    #endregion
  }
}
