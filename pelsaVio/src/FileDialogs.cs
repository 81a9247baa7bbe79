/*
 * Keeps one long-lived set of WinForms file dialogs, keyed by FileDialogsType, with the folders,
 * filter indices and loader table they read. OpenFileDialog and SaveFileDialog both go to
 * FileDialog. FileDialog runs the type's property delegate so the shared dialog takes the current
 * static state, then attaches the caller's FileOk handler for one ShowDialog and removes it.
 * LoadFilterLoaders fills the loader table once, based on INetManager licences. The filter strings
 * and the lookups between 1-based import positions, loader IDs and extensions all read that table.
 * Setting CWF moves AddF and ExportF, stores the folder and raises CurrentWorkingFolderChanged.
 * The Excel and format helpers create a new dialog on each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using zalteNia;
using velleNo;

namespace pelsaVio
{
    public static class FileDialogs
    {
        #region FIELDS
        #region RADI
        /// <summary>
        /// The loader table shared by the filter-string builders and every index, ID and extension
        /// lookup below. It stays empty until LoadFilterLoaders fills it, so until then the lookups
        /// return an empty string or 0, apart from the .txt/.csv shortcut.
        /// </summary>
        private static List<Loader> filterLoadersAll = new List<Loader>();

        /// <summary>
        /// ProjectOpen, ProjectAdd and ProjectOpenViewer all share this instance, so anything one
        /// of their property methods leaves unset carries over from the last showing.
        /// </summary>
        private static OpenFileDialog _ofd = new OpenFileDialog();
        private static OpenFileDialog _otfd = new OpenFileDialog();
        private static SaveFileDialog _sfd = new SaveFileDialog();
        private static OpenFileDialog _ifd = new OpenFileDialog();
        private static SaveFileDialog _efd = new SaveFileDialog();
        private static OpenFileDialog _lsfd = new OpenFileDialog();
        private static SaveFileDialog _ssfd = new SaveFileDialog();
        private static OpenFileDialog _lffd = new OpenFileDialog();
        private static SaveFileDialog _sffd = new SaveFileDialog();
        private static OpenFileDialog _lrfd = new OpenFileDialog();
        private static SaveFileDialog _sfilterfd = new SaveFileDialog();
        private static OpenFileDialog _eofd = new OpenFileDialog();
        private static SaveFileDialog _esfd = new SaveFileDialog();

        #endregion

        /// <summary>
        /// Static fields initialise in the order they are written, so this table must stay below
        /// the dialog fields; placed above them it would capture null entries.
        /// </summary>
        private static readonly Dictionary<FileDialogsType, FileDialog> DictOfFileDialogs = new Dictionary<FileDialogsType, FileDialog>
        {
            #region DEFAULTS WITH NO FILTERS
            { FileDialogsType.ProjectOpen, _ofd },
            { FileDialogsType.ProjectOpenTemplate, _otfd },
            { FileDialogsType.ProjectAdd, _ofd },
            { FileDialogsType.ProjectOpenViewer, _ofd },
            { FileDialogsType.ProjectSave, _sfd },
            { FileDialogsType.DataExImportWS, _ifd },
            { FileDialogsType.DataExExportWS,  _efd },
            { FileDialogsType.LoadSetup,  _lsfd },
            { FileDialogsType.SaveSetup,  _ssfd },
            { FileDialogsType.LoadFormatBrowser, _lffd },
            { FileDialogsType.SaveFormatBrowser, _sffd },
            { FileDialogsType.AddLinkToRecording,  _lrfd },
            { FileDialogsType.FilterSave, _sfilterfd }            
            #endregion
        };

        /// <summary>
        /// Each delegate sets up its type's dialog just before it is shown. FileDialog shows
        /// nothing for a type missing from DictOfFileDialogs, and a type missing from this table is
        /// shown with no setup step.
        /// </summary>
        private static readonly IDictionary<FileDialogsType, FileDialogProperties> DictOfFileDialogProperties = new Dictionary<FileDialogsType, FileDialogProperties>
        {
            #region PROPERTIES WITH FILTERS
            { FileDialogsType.ProjectOpen, ProjectOpenFileDialogProperties }, 
            { FileDialogsType.ProjectOpenTemplate, ProjectOpenTemplateFileDialogProperties }, 
            { FileDialogsType.ProjectOpenViewer, ProjectOpenFileDialogPropertiesViewer }, 
            { FileDialogsType.ProjectAdd, ProjectAddFileDialogProperties },
            { FileDialogsType.ProjectSave, ProjectSaveFileDialogProperties }, 
            { FileDialogsType.DataExImportWS, DataExImportWSFileDialogProperties }, 
            { FileDialogsType.DataExExportWS, DataExExportWSFileDialogProperties }, 
            { FileDialogsType.LoadSetup, LoadSetupFileDialogProperties }, 
            { FileDialogsType.SaveSetup, SaveSetupFileDialogProperties }, 
            { FileDialogsType.LoadFormatBrowser, LoadFormatFileDialogProperties }, 
            { FileDialogsType.SaveFormatBrowser, SaveFormatFileDialogProperties }, 
            { FileDialogsType.AddLinkToRecording, LoadRecordingFileDialogProperties },
            { FileDialogsType.FilterSave, SaveFilterFileDialogProperties }
            #endregion
        };

        #region PATHS
        /// <summary>
        /// Read from XMLUse.Current once, when the type initialises. AddF, ImportF and ExportF
        /// start as copies of it, but only AddF and ExportF follow later CWF assignments.
        /// </summary>
        private static string _strCWF = XMLUse.Current.CurrentWorkingFolder;
        private static string _strAddF = _strCWF;
        private static string _strImportF = _strCWF;
        private static string _strExportF = _strCWF;
        
        private static string _strExportPromptName;
        private static string _strSaveAsPrompt;

        /// <summary>
        /// Copied into the export dialog's FileName each time that dialog is shown.
        /// </summary>
        public static string ExportPromptName
        {
            get { return _strExportPromptName; }
            set { _strExportPromptName = value; }
        }

        /// <summary>
        /// Copied into the SaveSetup dialog's FileName each time it is shown.
        /// </summary>
        public static string ExportSetupPromptName { get; set; }

        /// <summary>
        /// Copied into the ProjectSave dialog's FileName, so callers set it before showing that
        /// dialog.
        /// </summary>
        public static string SaveAsPromptFile
        {
            get { return _strSaveAsPrompt; }
            set { _strSaveAsPrompt = value; }
        }

        /// <summary>
        /// These feed FilterIndex and ExportFilterIndex, which the import and export dialogs use as
        /// FileDialog.FilterIndex; WinForms counts that index from 1.
        /// </summary>
        static int _nFilterIndex = Convert.ToInt32(XMLUse.Current.ImportFileType);
        static int _nExportFilterIndex = Convert.ToInt32(XMLUse.Current.ExportFileType);

        /// <summary>
        /// Both paths are read once, when the type initialises; later changes go through SetupPath
        /// and LayoutPath.
        /// </summary>
        static string _strSetupPath = RegistryItem.UserDataSetupPath;
        static string _strLayoutPath = RegistryItem.UserDataLayoutPath;

        public static string AddF
        {
            get
            {
                return _strAddF;
            }
            set
            {
                _strAddF = value;
            }
        }

        public static string ImportF
        {
            get { return _strImportF; }
            set { _strImportF = value; }
        }

        public static string ExportF
        {
            get { return _strExportF; }
            set { _strExportF = value; }
        }

        /// <summary>
        /// Built on every read, so TT runs again each time. The text follows the WinForms
        /// "label|pattern" pair format.
        /// </summary>
        public static string SimpleProjectFilter
        {
            get
            {
                return String.Format("{0} (*.sop5)|*.sop5", TT("obnero Analyzer V5 files"));
            }
        }

        /// <summary>
        /// A getter-only auto-property with an initializer: TT runs only once, when the type
        /// initialises, so unlike the other filters this label never changes afterwards.
        /// </summary>
        public static string ExcelFilter { get; } = TT("Excel files") + @" (*.xls;*.xlsx)|*.xls;*.xlsx";

        public static string LayoutFilter
        {
            get
            {
                return String.Format("{0} (*.sol5)|*.sol5", TT("Layout files"));
            }
        }

        public static string SetupFilter
        {
            get
            {
                // {0} is used twice, so both pairs share one label; the dialog offers two entries,
                // *.sos5 first and then *.sos.
                return String.Format("{0} (*.sos5)|*.sos5|{0} (*.sos)|*.sos", TT("Setup files"));
            }
        }

        public static string SimpleSetupFilter
        {
            get
            {
                return String.Format("{0} (*.sos5)|*.sos5", TT("Setup files"));
            }
        }

        public static string FormatFilter
        {
            get
            {
                return string.Format("{0} (*.sof5)|*.sof5", TT("Format files"));
            }
        }

        public static int FilterIndex
        {
            get
            {
                return _nFilterIndex;
            }
            set
            {
                _nFilterIndex = value;
            }
        }

        public static int ExportFilterIndex
        {
            get
            {
                return _nExportFilterIndex;
            }
            set
            {
                _nExportFilterIndex = value;
            }
        }

        public static string SetupPath
        {
            get { return _strSetupPath; }
            set { _strSetupPath = value; }
        }

        public static string LayoutPath
        {
            get { return _strLayoutPath; }
            set { _strLayoutPath = value; }
        }

        public static string CWF
        {
            get
            {
                return _strCWF;
            }
            set
            {
                // The order matters: AddF and ExportF follow the new folder first, then the value
                // is stored, and only after that is the event raised, so handlers run after the
                // write attempt.
                _strCWF = value;
                AddF = value;
                ExportF = value;
                try
                {
                    XMLUse.Current.CurrentWorkingFolder = _strCWF;
                }
                catch (Exception ex)
                {
                    // A failed write is logged and swallowed, so the in-memory folder and the
                    // event still take effect.
                    Logger.Error(ex, 223, "CWF");
                }
                // The sender is null because the class is static. With no subscribers, the ?.
                // skips the call; the event fires even when the value did not change.
                CurrentWorkingFolderChanged?.Invoke(null, new CurrentWorkingFolderChangedEventArgs(_strCWF));
            }
        }
        #endregion

        #endregion

        #region PUBLIC DELEGATE
        /// <summary>
        /// Represents the method used by the dialog properties, for invocation.
        /// </summary>
        public delegate void FileDialogProperties();
        #endregion

        public static FileDialog GetDialogFromDictOfFileDialogs(FileDialogsType dlt)
        {
            // Throws KeyNotFoundException for a type not in the table. It returns the shared
            // instance, so changes the caller makes to it persist for later showings.
            return DictOfFileDialogs[dlt];
        }

        public static string GetImportLoaderIDFromIndex(int index)
        {
            // The position is 1-based and counts only import-capable loaders. With loaders [A
            // import, B not import, C import], index 2 returns C's ID. Index 0, a negative index,
            // or one past the number of import loaders returns an empty string.
            int counter = 0;
            for (int i = 0; i < filterLoadersAll.Count; i++)
            {
                if (filterLoadersAll[i].Import)
                {
                    counter++;
                    if (counter == index)
                    {
                        return filterLoadersAll[i].LoaderId;
                    }
                }
            }
            return String.Empty;
        }

        public static bool GetLoadersFromList(ref List<Loader> filterLoadersAll, INetManager manager)
        {
            // Because the list is passed by ref, a null list can be replaced with a new one that
            // the caller then sees.
            if (filterLoadersAll == null)
            {
                filterLoadersAll = new List<Loader>();
            }
            // The list is filled only when it is empty, so repeated calls never add duplicates. A
            // non-empty list is left as it is even if licences have changed, and the method
            // returns true in every case.
            if (filterLoadersAll.Count <= 0)
            {
                // The order of entries fixes the 1-based positions that the index lookups return,
                // and the first matching entry wins in the extension lookups. Inserting or
                // reordering entries therefore changes those results.
                if (manager.IsLicensed(26))
                {
                    filterLoadersAll.Add(new Loader(false, true, false, false, "*.txt", "mpImportAnsysText", "Ansys text file"));
                    filterLoadersAll.Add(new Loader(true, true, false, false, "*.atfx", "mpImportExportATFX", "ATFX file"));
                    filterLoadersAll.Add(new Loader(false, true, false, false, "*.txt", "mm_office.io_pulse", "B+K Pulse file"));
                    filterLoadersAll.Add(new Loader(false, true, false, false, "*.dts", "mpImportDTS", "DTS SLICEWare/DataPRO/TSR AIR dataset"));
                    filterLoadersAll.Add(new Loader(true, false, false, false, "*.mat", "mm_office.io_matlab", "Matlab file"));
                }
                // Added whatever licences the manager reports.
                filterLoadersAll.Add(new Loader(true, true, true, true, "*.sop5", "mm_office.io_project5", "obnero Analyzer V5 file"));
                // Entries that require Licenses != null are skipped when Licenses is null. Entries
                // tested with "|| Licenses == null" are added in that case.
                if (manager.Licenses != null)
                {
                    filterLoadersAll.Add(new Loader(false, false, true, false, "*.sop5_backup", "mm_office.io_project5", "obnero Analyzer V5 backup file"));
                }

                filterLoadersAll.Add(new Loader(true, true, true, false, "*.sop", "mm_office.io_sop", "obnero SO Analyzer V4 file"));
                if ((manager.IsLicensed(9)) || (manager.Licenses == null))
                {
                    filterLoadersAll.Add(new Loader(true, true, false, false, "*.sot", "mm_office.io_newsot", "obnero Throughput file"));
                }
                if (manager.IsLicensed(19))
                {
                    filterLoadersAll.Add(new Loader(false, true, false, false, "*.rac;*.rcs;*.rrn;*.rrr;*.rrs;*.rsd;*.rsn;*.rsr;*.rss;*.rtc;*.rtd;*.rc2;*.rr2;*.rt2;*.rs2", "mm_office.io_newvcp", "obnero VibControl file"));
                }
                if ((manager.IsLicensed(17)) || (manager.Licenses == null))
                {
                    filterLoadersAll.Add(new Loader(true, true, false, false, "*.csd;*.rpc;*.rsp;*.trn;*.drv", "mm_office.io_rpc", "MTS RPC III"));
                }
                if ((manager.IsLicensed(18)) || (manager.Licenses == null))
                {
                    filterLoadersAll.Add(new Loader(true, true, false, false, "*.sdf;*.dat", "mm_office.io_sdf", "Standard data file"));
                }
                if (manager.Licenses != null)
                {
                    filterLoadersAll.Add(new Loader(false, true, false, false, "*.stl", "mpImportSTL", "STL 3D CAD file"));
                }

                if ((manager.IsLicensed(37)) || (manager.Licenses == null))
                {
                    filterLoadersAll.Add(new Loader(false, true, false, false, "*.hdr", "mm_office.io_gx1", "Teac file"));
                }
                // Added unconditionally. Several earlier entries also match *.txt, which is why
                // GetImportLoaderIDFromExtension handles .txt and .csv before searching.
                filterLoadersAll.Add(new Loader(true, true, false, false, "*.txt;*.csv", "mpImportExportTextFile", "Text file"));
                if ((manager.IsLicensed(20)) || (manager.Licenses == null))
                {
                    filterLoadersAll.Add(new Loader(true, true, false, false, "*.unv;*.uff", "mm_office.io_uff", "Universal file"));
                }
                if (manager.IsLicensed(15))
                {
                    filterLoadersAll.Add(new Loader(true, true, false, false, "*.wav", "mpImportExportWAV", "Wave file"));
                }

                Logger.Info("All loaders set");
            }

            return true;
        }

        /// <summary>
        /// Load the loaders for the filter
        /// </summary>
        public static void LoadFilterLoaders(INetManager manager)
        {
            // Checks the count itself before delegating. After the first fill, later calls do
            // nothing, even when a different manager is passed.
            if (filterLoadersAll.Count == 0)
            {
                GetLoadersFromList(ref filterLoadersAll, manager);
            }
        }

        /// <summary>
        /// GetImportFilterExtensionFromIndex
        /// </summary>
        public static string GetImportFilterExtensionFromIndex(int index)
        {
            // Uses the same 1-based, import-only counting as GetImportLoaderIDFromIndex, but
            // returns the loader's pattern string (such as "*.txt;*.csv") instead of its ID. An
            // out-of-range index returns an empty string.
            int counter = 0;
            for (int i = 0; i < filterLoadersAll.Count; i++)
            {
                if (filterLoadersAll[i].Import)
                {
                    counter++;
                    if (counter == index)
                    {
                        return filterLoadersAll[i].Filter;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// GetImportFilterIndexFromLoaderID
        /// </summary>
        public static int GetImportFilterIndexFromLoaderID(string loaderID)
        {
            // The inverse of GetImportLoaderIDFromIndex. It returns the 1-based import position of
            // the first import-capable loader whose ID matches exactly (case-sensitive), or 0 if
            // there is none. An ID listed twice resolves to its first import-capable entry.
            int counter = 0;
            for (int i = 0; i < filterLoadersAll.Count; i++)
            {
                if (filterLoadersAll[i].Import)
                {
                    counter++;
                    if (loaderID == filterLoadersAll[i].LoaderId)
                    {
                        return counter;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// GetImportLoaderIDFromExtension
        /// </summary>
        public static string GetImportLoaderIDFromExtension(string extension)
        {
            // Lowercased so the match against the lowercase patterns ignores case; a null
            // extension throws here.
            extension = extension.ToLower();
            // Answered before the loop because earlier loaders also list *.txt and would otherwise
            // win. This also works before the loader table is filled.
            if (extension == ".txt" || extension == ".csv")
            {
                return "mpImportExportTextFile";
            }
            for (int i = 0; i < filterLoadersAll.Count; i++)
            {
                if (filterLoadersAll[i].Import)
                {
                    // A plain substring match on the whole pattern string, so ".sop" also occurs
                    // in "*.sop5" and "*.sop5_backup".
                    if (filterLoadersAll[i].Filter.Contains(extension))
                    {
                        // Trace for ".sop": the *.sop5 entry contains ".sop" but also ".sop5", so
                        // it is skipped and the search moves on to the *.sop entry.
                        if (extension == ".sop")
                        {
                            if (filterLoadersAll[i].Filter.Contains(".sop5"))
                            {
                                continue;
                            }
                        }
                        return filterLoadersAll[i].LoaderId;
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// GetExportLoaderIDFromExtension
        /// </summary>
        public static string GetExportLoaderIDFromExtension(string extension)
        {
            // The same substring matching, but over export-capable loaders and without the text
            // shortcut.
            extension = extension.ToLower();
            for (int i = 0; i < filterLoadersAll.Count; i++)
            {
                if (filterLoadersAll[i].Export)
                {
                    if (filterLoadersAll[i].Filter.Contains(extension))
                    {
                        // For an extension that contains "sop" but not "sop5" (such as ".sop"),
                        // patterns holding ".sop5" are skipped so the match falls through to a
                        // *.sop pattern. ".sop5" itself still matches the *.sop5 entry directly.
                        if (extension.Contains("sop"))
                        {
                            if (!extension.Contains("sop5"))
                            {
                                if (filterLoadersAll[i].Filter.Contains(".sop5"))
                                {
                                    continue;
                                }
                            }
                        }
                        return filterLoadersAll[i].LoaderId;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// GetExcelFileName
        /// </summary>
        public static DialogResult GetExcelFileNameOpen(string aFileName, Action<string> ActionOnOK)
        {
            // A new dialog on each call, separate from the shared instances. The action receives
            // the chosen path only when the user confirms.
            var ofd = new OpenFileDialog();
            ofd.Filter = ExcelFilter;
            ofd.Title = "Open Excel File";
            ofd.FilterIndex = 0;
            ofd.Multiselect = false;
            ofd.RestoreDirectory = false;
            ofd.CheckPathExists = true;
            ofd.CheckFileExists = true;
            // Splits aFileName into folder and name so the dialog opens with the current file
            // selected.
            ofd.InitialDirectory = Path.GetDirectoryName(aFileName);
            ofd.FileName = Path.GetFileName(aFileName);
            var result = ofd.ShowDialog();
            if (result == DialogResult.OK)
            {
                ActionOnOK(ofd.FileName);
            }
            // The DialogResult is still returned, so callers can tell OK from cancel even though
            // the path has already gone to the action.
            return result;
        }//GetExcelFileName

        public static string GetExcelFileNameSave(string strIniDir)
        {
            var sfd = new SaveFileDialog();
            sfd.Filter = ExcelFilter;
            sfd.Title = "Save Excel File";
            sfd.FilterIndex = 0;
            sfd.InitialDirectory = strIniDir;
            sfd.CheckPathExists = true;
            sfd.CheckFileExists = false;
            // The default name is "Format@" followed by the current local time as yyyyMMdd_HHmmss.
            sfd.FileName = String.Format("Format@{0:yyyyMMdd_HHmmss}", DateTime.Now);
            // Cancelling or closing returns an empty string rather than null.
            if (sfd.ShowDialog() != DialogResult.OK)
            {
                return "";
            }
            return sfd.FileName;
        }//GetExcelFileName

        public static string GetFormatFileNameOpen(string strIniDir)
        {
            // Unlike the LoadFormatBrowser entry, this builds a new dialog, so no folder or filter
            // state carries over between calls. Cancelling returns an empty string.
            var ofd = new OpenFileDialog();
            ofd.Filter = FormatFilter;
            ofd.Title = "Load Format";
            ofd.FilterIndex = 0;
            ofd.Multiselect = false;
            ofd.InitialDirectory = strIniDir;
            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return "";
            }
            return ofd.FileName;
        }//GetFormatFileName

        public static string GetFormatFileNameSave(string strIniDir)
        {
            var sfd = new SaveFileDialog();
            sfd.Filter = FormatFilter;
            sfd.Title = "Save Format";
            sfd.FilterIndex = 0;
            sfd.InitialDirectory = strIniDir;
            // Same timestamped default name as GetExcelFileNameSave; cancelling returns an empty
            // string.
            sfd.FileName = String.Format("Format@{0:yyyyMMdd_HHmmss}", DateTime.Now);
            if (sfd.ShowDialog() != DialogResult.OK)
            {
                return "";
            }
            return sfd.FileName;
        }//GetFormatFileName

        public static DialogResult OpenFileDialog(FileDialogsType fileDialogType, CancelEventHandler eh)
        {
            // Open and Save take the same route. The kind of dialog comes from the
            // DictOfFileDialogs entry, not from which wrapper is called.
            return FileDialog(fileDialogType, eh);
        }

        public static DialogResult SaveFileDialog(FileDialogsType fileDialogType, CancelEventHandler eh)
        {
            return FileDialog(fileDialogType, eh);
        }

        static DialogResult FileDialog(FileDialogsType fileDialogType, CancelEventHandler eh)
        {
            // Stays None when the type has no dialog entry, so the caller gets None and no dialog
            // is shown.
            var dr = DialogResult.None;
            if (DictOfFileDialogs.ContainsKey(fileDialogType))
            {
                if (DictOfFileDialogProperties.ContainsKey(fileDialogType))
                {
                    // Runs before showing so the dialog reflects the current paths, prompt names
                    // and indices, not those of its last showing.
                    DictOfFileDialogProperties[fileDialogType].Invoke();
                }

                // The handler is attached only around this ShowDialog and removed afterwards, so
                // handlers do not pile up on the shared instance. Through the CancelEventArgs it
                // can reject the chosen file and keep the dialog open.
                DictOfFileDialogs[fileDialogType].FileOk += eh;
                dr = DictOfFileDialogs[fileDialogType].ShowDialog();
                DictOfFileDialogs[fileDialogType].FileOk -= eh;
            }
            return dr;
        }

        static void ProjectOpenFileDialogProperties()
        {
            // The shared project settings come first; the lines after this override the title and
            // selection mode.
            ProjectFileDialogProperties(_ofd);
            _ofd.Title = TT("Open a project");
            _ofd.Multiselect = false;
            // The filter is built only when it is empty. Because _ofd is shared, a filter already
            // set by ProjectAdd or the viewer variant is kept here.
            if (string.IsNullOrEmpty(_ofd.Filter))
            {
                _ofd.Filter = FilterFunctions.CreateFilterString(FilterType.Open, ref filterLoadersAll);
            }
        }

        static void ProjectOpenTemplateFileDialogProperties()
        {
            ProjectFileDialogProperties(_otfd);
            // Replaces the CWF folder set by the shared settings with the templates folder.
            _otfd.InitialDirectory = XMLUse.Current.OptionTemplatesPath;
            _otfd.Title = TT("Open template project");
            _otfd.Multiselect = false;
            _otfd.Filter = SimpleProjectFilter;
            // The filter has a single entry, and FilterIndex 1 selects it.
            _otfd.FilterIndex = 1;
            _otfd.CheckPathExists = true;
        }

        static void ProjectAddFileDialogProperties()
        {
            ProjectFileDialogProperties(_ofd);
            _ofd.Title = TT("Add a project");
            // Starts in AddF, which follows CWF unless a caller set it separately.
            _ofd.InitialDirectory = AddF;
            // Multiselect is set explicitly here and in ProjectOpen because both use the same
            // _ofd.
            _ofd.Multiselect = true;
            if (string.IsNullOrEmpty(_ofd.Filter))
            {
                _ofd.Filter = FilterFunctions.CreateFilterString(FilterType.Open, ref filterLoadersAll);
            }
        }

        static void ProjectFileDialogProperties(FileDialog fd)
        {
            // The baseline for project-style open dialogs: start in CWF and have WinForms restore
            // the process's current directory after closing. Callers override whatever differs.
            fd.InitialDirectory = CWF;
            fd.RestoreDirectory = true;
            fd.SupportMultiDottedExtensions = false;
            fd.FilterIndex = 1;
            fd.CheckPathExists = true;
            fd.CheckFileExists = true;
        }

        static void ProjectSaveFileDialogProperties()
        {
            _sfd.InitialDirectory = CWF;
            _sfd.Title = TT("Save a project");
            _sfd.CheckPathExists = true;
            _sfd.Filter = SimpleProjectFilter;
            _sfd.FileName = SaveAsPromptFile;
            _sfd.ValidateNames = true;
            _sfd.OverwritePrompt = true;
        }

        static void LoadSetupFileDialogProperties()
        {
            _lsfd.InitialDirectory = SetupPath;
            _lsfd.Title = TT("Import Setup");
            _lsfd.SupportMultiDottedExtensions = false;
            _lsfd.FilterIndex = 0; //index+1
            _lsfd.CheckPathExists = true;
            _lsfd.CheckFileExists = true;
            _lsfd.Multiselect = true;
            _lsfd.Filter = SetupFilter;            
        }

        static void SaveSetupFileDialogProperties()
        {
            _ssfd.InitialDirectory = SetupPath;
            _ssfd.Title = TT("Export Setup");
            _ssfd.FileName = ExportSetupPromptName;
            _ssfd.FilterIndex = 0; //index of filter string -> ALLOWS TO SELECT FILE EXTENSION
            _ssfd.CheckPathExists = true;
            _ssfd.Filter = SimpleSetupFilter;
            _ssfd.ValidateNames = true;
        }

        static void DataExImportWSFileDialogProperties()
        {
            _ifd.InitialDirectory = ImportF;
            _ifd.Title = TT("Import Workspace");
            _ifd.RestoreDirectory = true;
            _ifd.SupportMultiDottedExtensions = false;
            _ifd.FilterIndex = FilterIndex;     //index+1    
            _ifd.CheckPathExists = true;
            _ifd.CheckFileExists = true;
            _ifd.Multiselect = true;
            // The filter string is built only once, but the selected entry is set again from
            // FilterIndex on every showing.
            if (string.IsNullOrEmpty(_ifd.Filter))
            {
                _ifd.Filter = FilterFunctions.CreateFilterString(FilterType.Import, ref filterLoadersAll);
            }
        }

        /// <summary>
        /// Project Viewer - mm.View
        /// </summary>
        static void ProjectOpenFileDialogPropertiesViewer()
        {
            _ofd.InitialDirectory = CWF;
            _ofd.Title = TT("Open a project");
            _ofd.RestoreDirectory = true;
            _ofd.SupportMultiDottedExtensions = false;
            _ofd.FilterIndex = 0;
            _ofd.CheckPathExists = true;
            _ofd.CheckFileExists = true;
            _ofd.Multiselect = false;
            // Rebuilt on every showing. ProjectOpen then keeps this filter on the shared _ofd,
            // because it only builds one when the filter is empty.
            _ofd.Filter = FilterFunctions.CreateFilterString(FilterType.Open, ref filterLoadersAll);
        }

        static void DataExExportWSFileDialogProperties()
        {
            // The suggested name is reset from ExportPromptName on each showing; the filter is
            // built only on first use.
            _efd.FileName = ExportPromptName;
            _efd.InitialDirectory = ExportF;
            _efd.RestoreDirectory = true;
            _efd.Title = TT("Export Workspace");
            _efd.FilterIndex = ExportFilterIndex;    // index of filter loaders - not index of extensions
            _efd.CheckPathExists = true;
            if (string.IsNullOrEmpty(_efd.Filter))
            {
                _efd.Filter = FilterFunctions.CreateFilterString(FilterType.Export, ref filterLoadersAll);
            }
        }

        /// <summary>
        /// Loads the format FILE DIALOG PROPERTIES
        /// </summary>
        static void LoadFormatFileDialogProperties()
        {
            // The folder comes from RegistryItem on each showing, not from SetupPath or CWF.
            _lffd.InitialDirectory = RegistryItem.UserDataBrowserFormatPath;
            _lffd.RestoreDirectory = true;
            _lffd.Title = TT("Load Format");
            _lffd.SupportMultiDottedExtensions = false;
            _lffd.FilterIndex = 0;
            _lffd.CheckPathExists = true;
            _lffd.CheckFileExists = true;
            _lffd.Multiselect = false;
            _lffd.Filter = FormatFilter;
        }

        /// <summary>
        /// Saves the format FILE DIALOG PROPERTIES
        /// </summary>
        static void SaveFormatFileDialogProperties()
        {
            _sffd.InitialDirectory = RegistryItem.UserDataBrowserFormatPath;
            _sffd.RestoreDirectory = true;
            _sffd.Title = TT("Save Format");
            _sffd.FilterIndex = 0;
            _sffd.CheckPathExists = true;
            _sffd.Filter = FormatFilter;
        }

        /// <summary>
        /// Saves the filter FILE DIALOG PROPERTIES
        /// </summary>
        static void SaveFilterFileDialogProperties()
        {
            // The folder is read from XMLUse.Current on each showing.
            _sfilterfd.InitialDirectory = XMLUse.Current.FilterPath;
            _sfilterfd.RestoreDirectory = true;
            _sfilterfd.Title = TT("Save Filter");
            _sfilterfd.FilterIndex = 0;
            _sfilterfd.CheckPathExists = true;
            _sfilterfd.Filter = $"{TT("Filter Files")} (*.pbf5)|*.pbf5";
        }

        /// <summary>
        /// Loads the recording FILE DIALOG PROPERTIES
        /// </summary>
        static void LoadRecordingFileDialogProperties()
        {
            ProjectFileDialogProperties(_lrfd);
            // Replaces the CWF folder from the shared settings with the value read straight from
            // XMLUse.Current, and turns RestoreDirectory back off.
            _lrfd.InitialDirectory = XMLUse.Current.CurrentWorkingFolder;
            _lrfd.RestoreDirectory = false;
            _lrfd.Title = TT("Add a recorder link");
            _lrfd.Multiselect = true;
            _lrfd.Filter = $"{TT("Recorder Files")} (*.sot)|*.sot";
            // A non-zero OptionX3_2M widens the filter to accept *.bdd as well. Convert.ToInt16
            // throws if the value cannot be converted.
            if (Convert.ToInt16(XMLUse.Current.OptionX3_2M) != 0)
            {
                _lrfd.Filter = $"{TT("Recorder Files")} (*.sot;*.bdd)|*.sot;*.bdd";
            }
        }

        #region DIALOG EVENTS
        /// <summary>
        /// Raised by the CWF setter after every assignment, with a null sender.
        /// </summary>
        public static event EventHandler<CurrentWorkingFolderChangedEventArgs> CurrentWorkingFolderChanged;
        #endregion

        #region LOCALIZATION HELPER
        private static string TT(string strText)
        {
            // Passes the text to MLS.TT with the "FileDialogs" context; every title and filter
            // label here goes through this call.
            return MLS.TT(strText, "FileDialogs");
        }
        #endregion
    }
}
