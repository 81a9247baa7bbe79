using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{ 
    /// <summary>
    /// Implementation of INetMostRecentFiles interface
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("CFC204C4-239C-43b5-ADCB-BA2ACC306D31")]
    [ComVisible(true)]
    public class CNetMostRecentFiles : zalteNia.INetMostRecentFiles
    {
        AxXtremeCommandBars.AxCommandBars _MainCommandBars = null;
        private Int64 _MaxNbMruFiles = XMLUse.Current.OptionNumRecentFiles;
        List<string> _cFiles = new List<string>();
        string _XmlFilename = string.Empty;
        netMenuItemType _MenuItemType = 0;

        public CNetMostRecentFiles(netMenuItemType menuItemType, string strFilename)
        {
            _MenuItemType = menuItemType;
            _XmlFilename = strFilename;
        }

        public CNetMostRecentFiles(AxXtremeCommandBars.AxCommandBars MainCommandBars, netMenuItemType menuItemType, string strFilename)
        {
            _MainCommandBars = MainCommandBars;
            _MenuItemType = menuItemType;
            _XmlFilename = strFilename;
        }

        /// <summary>
        /// Fills the MRU ComboBox.
        /// </summary>
        bool Show(netMenuItemType menuItemType,zalteNia.INetManager _NetManager)
        {
            bool bResult = false;

            // Without command bars no toolbar event is sent.
            if (_MainCommandBars == null)
                return bResult;

            //show most recent files                       
            if (_cFiles.Count > 0)
            {
                //set params for toolbar update
                object vNothing = new mpNetDispatch.CEventParameter();
                object objType = new mpNetDispatch.CEventParameter();
                ((dynamic)objType).Type = netEventParameterType.EVENT_STRING;
                ((dynamic)objType).Value = menuItemType.ToString();

                //tell toolbar to update
                _NetManager.SendEvent("mpnetanalyser.application",ManagerEvent.MM_EVENT_ADD_MRUFILE, ref objType, ref vNothing, ref vNothing, ref vNothing, ref vNothing, ref vNothing, ref vNothing, ref vNothing, ref vNothing, ref vNothing);

                bResult = true;
            }
            return bResult;
        }

        public Int64 MaxAllowed
        {
            get 
            {
                // The getter returns the stored limit, which starts from the option value.
                return _MaxNbMruFiles;
            }
            set 
            {
                _MaxNbMruFiles = value;
                // The setter clamps the stored limit to at least 1.
                if (_MaxNbMruFiles <= 0) 
                    _MaxNbMruFiles = 1;
            }
        }

        /// <summary>
        /// This function tries to add the file name from a new File click or an opened file
        /// </summary>
        /// <param name="Filemane">file name to be added</param>
        public bool Push(string Filemane, zalteNia.INetManager manager, bool bShow = true)
        {
            bool bResult = false;
            // Without command bars the file is not recorded or saved, and false is returned.
            if (_MainCommandBars == null)
                return bResult;

            // The list is updated in memory first and then saved immediately, so the XML file
            // always reflects the latest push.
            insertToList(Filemane);
            Save();

            //show after each file update
            if (bShow)
                Show(_MenuItemType, manager);

            bResult = true;

            return bResult;
        }

        /// <summary>
        /// inserts the filename into the collection
        /// </summary>
        /// <param name="Filename"></param>
        public void insertToList(string Filename)
        {
            //see if we already have the filename
            int index = _cFiles.FindIndex(fn => fn == Filename);

            //filename found at index
            if (index >= 0 && index < _cFiles.Count)
                // remove the file so that we can place at top again
                _cFiles.RemoveAt(index);
            else
            {
                //remove the item at the bottom of the list if we are at our limit...
                if (_cFiles.Count >= MaxAllowed && _cFiles.Count > 0)
                    _cFiles.RemoveAt(_cFiles.Count - 1);
            }
            //add the file at the top of the list
            _cFiles.Insert(0, Filename);
        }	
		
        /// <summary>
        /// returns the most recent file
        /// </summary>
        /// <returns></returns>
        public string MostRecentFile
        {
            get
            {
                string sMRUfile = string.Empty;

                // This returns an empty string when there are no command bars, even if files are
                // loaded.
                if (_MainCommandBars == null)
                    return sMRUfile;

                if (_cFiles.Count > 0)
                    sMRUfile = _cFiles[0];

                return sMRUfile;
            }
        }

        /// <summary>
        /// Loads a most recent combobox from the given file name.
        /// </summary>
        /// <returns>True when the file is loaded successfully.</returns>
        public bool Load()
        {
            bool bResult = false;
            XDocument iDoc = null;
            string strFilename = string.Empty;

            if (string.IsNullOrEmpty(_XmlFilename)) 
                return bResult;

            if (!File.Exists(_XmlFilename)) 
                return bResult;

            iDoc = XDocument.Load(_XmlFilename);
            if (iDoc == null)
                return bResult;

            // The list is cleared only after the file has loaded, so a missing file keeps the
            // current entries. A malformed file throws from XDocument.Load.
            _cFiles.Clear();

            IEnumerable<XElement> iFiles = (from iFiles1 in iDoc.Descendants("MostRecentFile") select iFiles1);
            if (iFiles == null)
                return bResult;

            Int64 MaxFiles = MaxAllowed;
            foreach (XElement iFile in iFiles)
            {
                // Entries are kept in file order, with the newest first. Once the limit is
                // exceeded, each later entry is added and then removed again, so only the first
                // MaxFiles entries are kept. An element without a File child throws here.
                strFilename = iFile.Element("File").Value;
                _cFiles.Add(strFilename);

                // limit the number of files
                if (_cFiles.Count > MaxFiles)
                    _cFiles.RemoveAt(_cFiles.Count - 1);
            }

            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Save a most recent combobox to the given file name.
        /// </summary>
        /// <returns>True when the file is saved successfully.</returns>
        public bool Save()
        {
            try
            {
                if (String.IsNullOrEmpty(_XmlFilename)) 
                    return false;

                //get or creat the doc
                XDocument iDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), null);
                XElement iRoot = new XElement("MostRecentFiles");

                if (_cFiles.Count > 0)
                {
                    foreach (string strFile in _cFiles)
                    {
                        XElement iElem = new XElement("MostRecentFile");
                        iElem.Add(new XElement("File", strFile));
                        iRoot.Add(iElem);
                    }
                }

                iDoc.Add(iRoot);
                iDoc.Save(_XmlFilename);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(String.Format("{0}, save or create XML failed", MethodBase.GetCurrentMethod().Name), e);
                return false;
            }
        }
        /// <summary>
        /// retrieves the inner list
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public List<string> List()
        {
            // The live list is returned, so changes made by the caller affect what Save writes.
            return _cFiles;
        }

        ///<summary>
        /// Return the XML file's name.
        ///</summary>
        ///<value></value>
        public string MostRecentFileXmlFilename => _XmlFilename;
    }
}
