/*
 * Manages the project life cycle of a desktop application: it opens, adds, converts, saves and
 * closes project databases, and each one is edited through an "_ActiveWorking" copy kept next to
 * its saved ".sop5" file. Open requests pass from OpenProject or AddProject into DoOpen, which
 * routes by file extension. Import formats are converted into a ".sop5" in the current working
 * folder; ".sop5", backup and working-copy files become or are the working copy. The path of the
 * open working copy is held in _currentProjectDatabase, which open, save-as, close and exit all
 * read and replace. Save-as repeats its dialog until DoSaveAs succeeds or the user cancels.
 * File-dialog callbacks set flags and file names that the calling method reads as soon as the
 * dialog returns.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using mpNetDispatch;
using lorbeVio;
using zalteNia;
using pelsaVio;
using alroTia;
using Microsoft.Win32;


namespace ELSAVIO.Project
{
   public class CNetFunctions
   {
      /// <summary>
      /// GetProjectType picks a value from the file extension alone; any other extension leaves the
      /// default 0, which matches no member, so DoOpen rejects such a file with an exception.
      /// </summary>
      enum ProjectType { SOP = 1, SOP5 = 2, SOP5_BAK = 3, ACTIVEWORKING=4 };

      /// <summary>
      /// Wraps a raw window handle so that the plain open dialog used in automation mode can take
      /// the main window as its owner.
      /// </summary>
      internal class Win32Window : IWin32Window
        {
            private IntPtr _hwnd;
            /// <summary>
            /// Specifies the handle to the window that the object wraps.
            /// </summary>
            public virtual IntPtr Handle
            {
                get
                {
                    return _hwnd;
                }
            }
            /// <summary>
            /// Creates a new instance of the Win32Window object.
            /// </summary>
            /// <param name="handle">Window handle.</param>
            public Win32Window(IntPtr handle)
            {
                _hwnd = handle;
            }
        }

      #region private constants
      /// <summary>
      /// Base name of unsaved projects. IsNewProject compares file names against it, and DoSaveAs
      /// refuses it as a target name.
      /// </summary>
      private const string _cstrStartProjectFileName = "NewProject";
      private const long _clMaxSotFileSize = 500000000;
      #endregion

      #region private - member
      private INetManager _manager = null;
      /// <summary>
      /// Set when a save-as attempt fails; SaveAsDialog then shows the save dialog again.
      /// </summary>
      private bool _repeatSaveAsProject = false;
      /// <summary>
      /// Full path of the working copy now open, or null or empty when there is none. DoOpen,
      /// OpenSotAsProject and DoSaveAs set it; CloseAWProject clears it only after the file has
      /// been deleted.
      /// </summary>
      private string _currentProjectDatabase;
      /// <summary>
      /// Set by OpenProject for a given path, or by the open-dialog callback, and read straight
      /// after the dialog returns.
      /// </summary>
      private bool _resultOpenOK = false;
      /// <summary>
      /// Set only by SaveFileDialogFileOK; SaveAsDialog resets it before each pass so that a
      /// cancelled dialog leaves it false.
      /// </summary>
      private bool _resultSaveAsOK = false;
      private List<string> _loadFilenames = new List<string>();
      private List<string> _sotAsRecorderlinksFilenames = new List<string>();
      /// <summary>
      /// Replaced on every confirmed add dialog by AddFileDialogFileOK and then read by AddProject.
      /// </summary>
      private List<string> _addFilenames = new List<string>();
      #endregion

      #region copy ini files
      private void CopyUserdefaultFiles()
      {
         string src = RegistryItem.UserDefaultsLayoutsFile;
         string srcStp = RegistryItem.UserDefaultsSetupFile;
      }
      #endregion
      #region private - member
      private string GetDatabaseFromReferenceDB() { return ELSAVIO.Common.DBH.GetDatabaseFilenameFromReferenceDB(); }
      private bool RepeatSaveAsProject
      {
         get { return _repeatSaveAsProject; }
         set
         {
            _repeatSaveAsProject = value;
         }
      }
      private bool ResultOpenOK
      {
         get { return _resultOpenOK; }
         set { _resultOpenOK = value; }
      }
      private bool ResultSaveAsOK
      {
         get { return _resultSaveAsOK; }
         set
         {
            _resultSaveAsOK = value;
         }
      }
      #endregion
      #region private - properties
      private bool ExportOK { get; set; }
      private bool ImportOK { get; set; }
      private bool AddOK { get; set; }
      /// <summary>
      /// Path to open; HandleUnauthorizedAccessOpen may swap it for a copy in the working folder,
      /// or for an empty string when the user cancels.
      /// </summary>
      private string OpenFilename { get; set; }
      private string SaveAsFilename { get; set; }
      /// <summary>
      /// Export path after ExportDialogFileOK has removed a doubled or known extension.
      /// </summary>
      private string ExportTargetFilename { get; set; }
      private List<string> LoadFilenames { get { return _loadFilenames; } }
      private List<string> AddFilenames { get { return _addFilenames; } }
      #endregion

      /// <summary>
      /// Returns the text unchanged; every user-visible string in this class goes through it.
      /// </summary>
      private string TT(string strText)
      {
         return strText;
      }

      #region public - methods
      public CNetFunctions(INetManager manager)
      {
         _manager = manager;
         // An empty reference database is ignored, and the class starts with no current project;
         // so does a listed working copy that a close has deleted.
         if (File.Exists(RegistryItem.ReferenceDatabaseFile) && GetFileSize(RegistryItem.ReferenceDatabaseFile)>0)
            _currentProjectDatabase = GetDatabaseFromReferenceDB();
         // File.Exists returns false for null, so a path the reference database did not give, or
         // one that no longer exists on disk, leaves the class with no current working copy.
         if (!File.Exists(_currentProjectDatabase)) _currentProjectDatabase = null;
      }

      /// <summary>
      /// Picks the layout file for a new project from the default-layout option: Latest,
      /// UserDefault or UserDefined; any other status gives an empty string, so no layout is added.
      /// Only a missing user-defined file falls back to the user default file. An exception while
      /// reading the options gives an empty string after a message.
      /// </summary>
      string GetLayoutForNewProject()
      {
        string strLayout = string.Empty;
        try
        {
          XMLUse.Status useLayout = XMLUse.Current.OptionDefaultLayoutStatus;
          // Chained choice: Latest maps to the latest layout file, UserDefault to the user
          // defaults file, UserDefined to the file named in the options, and anything else to "".
          strLayout = useLayout == XMLUse.Status.Latest ? RegistryItem.LatestLayoutFile : useLayout == XMLUse.Status.UserDefault ? RegistryItem.UserDefaultsLayoutsFile : useLayout == XMLUse.Status.UserDefined ? XMLUse.Current.OptionUserDefinedLayoutFile : "";
          if ((String.IsNullOrEmpty(strLayout) || !File.Exists(strLayout)) 
              && useLayout == XMLUse.Status.UserDefined)
          {
            //Layout file put in Configuration window doesn't exist. Use default layout
            MessageBox.Show(String.Format(TT("User-defined layout file (defined in Options/New Project) {0} does not exist!\n Using user default file."), strLayout));
            strLayout = RegistryItem.UserDefaultsLayoutsFile;
          }
        }
        catch (Exception ex)
        {
          Logger.Error(String.Format("Layout {0} coundn't be loaded: {1}",strLayout,ex.Message));
          System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(),
            String.Format(TT("Layout {0} couldn't be loaded, please exchange your default file!"),strLayout),
            TT("New Project"),
             MessageBoxButtons.OK,MessageBoxIcon.Asterisk,
             MessageBoxDefaultButton.Button1);
          strLayout = string.Empty;
        }
        return strLayout;
      }
      /// <summary>
      /// Copies an XML layout into the given project database. It returns false with no message
      /// when either argument is empty, false with a warning when the layout file is missing, and
      /// false after logging any exception. The helper object is closed in finally on every path
      /// once it has been created.
      /// </summary>
      private bool AddXMLLayoutFileToDatabase(string strXMLLayout, string strDatabase)
      {
        CNetSqLiteDatabase sqliteDatabase = null;
        try
        {
          if (String.IsNullOrEmpty(strXMLLayout) || String.IsNullOrEmpty(strDatabase)) return false;
          if (!File.Exists(strXMLLayout))
          {
            MessageBox.Show(MainWin32Window.Get(), String.Format(TT("File {0} does not exist!"), strXMLLayout), TT("Layout"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
          }
          Logger.Info(String.Format("AddXMLLayoutFileToDatabase: {0}", strXMLLayout));
          sqliteDatabase = new CNetSqLiteDatabase();
          sqliteDatabase.AddLayout(strXMLLayout, "", strDatabase);
          return true;
        }
        catch (Exception ex)
        {
          Logger.Error(ex);
          return false;
        }
        finally
        {
          if (sqliteDatabase != null)
          {
            sqliteDatabase.Close();
            sqliteDatabase = null;
          }
        }
      }
      ~CNetFunctions()
      {
      }
      public void ResetOverloadWindow()
      {
         _manager.ResetOverloadWindow();
      }

      private bool CleanCurrentAcquiredDataSet()
      {

         return true;
      }

      public void CloseAllProjectsButMaster()
      {
         // unload all other projects -> clear
         CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject, ProjectBrowserActionType.CloseAllButMaster, "");
      }
      /// <summary>
      /// AddOK is cleared before the dialog so that a cancelled dialog adds nothing. Each selected
      /// file goes to DoOpen with bReadOnly set, so a ".sop5" is only listed in the browser and the
      /// working project stays. Import extensions are routed to their importers before the
      /// read-only flag is checked. A failing file is reported and the loop goes on with the next
      /// one.
      /// </summary>
      public void AddProject()
      {
         this.AddOK = false;
         FileDialogs.OpenFileDialog(FileDialogsType.ProjectAdd, new CancelEventHandler(this.AddFileDialogFileOK));
         if (AddOK)
         {
            foreach (string filename in this.AddFilenames)
            {
               try
               {
                  this.DoOpen(filename, true, false );
               }
               catch (Exception ex)
               {
                  string msg = string.Format(TT("Couldn't add {0}: {1}"), filename, ex.Message);
                  Logger.Error(msg);
                  System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), msg);
               }

            }
         }
      }
      /// <summary>
      /// Opens a project either from strFileName, which must exist, or from a dialog when the name
      /// is empty. A project whose working copy is already open is refused, or discarded after the
      /// user agrees. A folder without write permission leads to an offer to copy the file into the
      /// working folder. Exceptions are shown and logged, and false is returned.
      /// </summary>
      public bool OpenProject(string strFileName = "", bool bReadOnly = false, bool bTemplate = false, bool bInit = false)
      {
         bool bSuccessful = false;
         try
         {
            if (!string.IsNullOrEmpty(strFileName))
            {
               if (!System.IO.File.Exists(strFileName))
               {
                  System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("File {0} does not exist!"), strFileName));
                  return false;
               }
               // A given path skips the dialog; setting the flag lets the shared checks below run
               // as if a dialog had confirmed it.
               ResultOpenOK = true; OpenFilename = strFileName;
            }

            if (string.IsNullOrEmpty(strFileName))
            {
               ResultOpenOK = false; OpenFilename = string.Empty;
               // In automation mode a plain OpenFileDialog owned by the main window replaces the
               // FileDialogs wrapper; its filter allows only the two project extensions.
               if (!IsAutomationMode())
               {
                  FileDialogs.OpenFileDialog(FileDialogsType.ProjectOpen, new CancelEventHandler(this.OpenFileDialogFileOK));
               }
               else
               {
                  // Automation mode: open the project without the common file dialog wrapper
                  OpenFileDialog openTest = new OpenFileDialog
                  {
                     InitialDirectory = FileDialogs.CWF,
                     RestoreDirectory = true,
                     SupportMultiDottedExtensions = false,
                     FilterIndex = 1,
                     CheckPathExists = true,
                     CheckFileExists = true,
                     Title =TT("Open a project"),
                     Multiselect = false,
                     Filter = "obnero Analyzer V5 file (*.sop5)|*.sop5|obnero SO Analyzer V4 file (*.sop)|*.sop"
                  };
                  if (openTest.ShowDialog(new Win32Window(_manager.Mainframe.Window.Handle)) == DialogResult.OK)
                  {
                     ResultOpenOK = true; OpenFilename = openTest.FileName;
                  }
               }
            }
            if (!ResultOpenOK) return false;
            if (ResultOpenOK)
            {
               CleanCurrentAcquiredDataSet();

               if (!string.IsNullOrEmpty(_currentProjectDatabase))
               {
                  string project = _currentProjectDatabase;
                  // A path that contains "_ActiveWorking" means a working copy is open. Reopening
                  // its own saved file (GetSop5FileName removes the suffix) as anything but a
                  // template is handled here. Example: with D:\w\A.sop5_ActiveWorking open,
                  // opening D:\w\A.sop5 is refused if nothing changed. If there are changes, the
                  // copy is stopped and deleted after confirmation, so DoOpen makes a fresh one
                  // from the saved file.
                  int index = project.LastIndexOf("_" + "ActiveWorking");
                  if (index >= 0)
                  {
                     // is active working file
                     if ((OpenFilename == GetSop5FileName(project)) && (!bTemplate))
                     {
                        if (!_manager.WorkingProject.IsDirty)
                        {
                           if (!IsAutomationMode())
                              System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("The file {0} is already opened"), OpenFilename),
                              TT("Open project"), System.Windows.Forms.MessageBoxButtons.OK);
                           return false;
                        }
                        else if (_manager.WorkingProject.IsDirty)
                        {
                           // issue the warning only if dirty
                           DialogResult res = DialogResult.OK;
                           // In automation mode no question is asked: res stays OK and the
                           // modified working copy is discarded.
                           if (!IsAutomationMode()) res = System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("The file {0} is already opened and has been modified. All changes since last open/save will be lost. Do you want to continue?"), OpenFilename),
                              TT("Open project"), MessageBoxButtons.OKCancel);
                           if (res == DialogResult.OK)
                           {
                              _manager.WorkingProject.Stop();
                              DeleteFile(project);
                              // now open the project
                           }
                           else
                           {
                              return false;
                           }
                        }
                     }
                  }
               }

               // Repeats while HandleUnauthorizedAccessOpen returns a new path (a copy inside the
               // working folder), so the copy's folder is tested again; an empty path ends the
               // loop.
               bool bLoop = false;
               do
               {
                  bLoop = false;
                  if (IsAuthorisedDir(OpenFilename))
                  {
                     if (!DoOpen(OpenFilename, bReadOnly, bTemplate, bInit)) { return false; }
                  }
                  else
                  {
                     OpenFilename = HandleUnauthorizedAccessOpen(OpenFilename);
                     if (!String.IsNullOrEmpty(OpenFilename))
                     {
                        bLoop = true;
                     }
                  }
               } while (bLoop);
               bSuccessful = true;
            }
         }
         catch (Exception ex)
         {
            System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("Error: Open file {0} failed!\n{1}"), OpenFilename, ex.Message),
                TT("Open project"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            Logger.Error(ex);
         }
         finally
         {

         }

         return bSuccessful;
      }

      /// <summary>
      /// Invoked by the dialog wrapper on confirmation; ev is left unchanged, so the dialog closes
      /// and OpenProject reads the flag and the name.
      /// </summary>
      private void OpenFileDialogFileOK(object sender, System.ComponentModel.CancelEventArgs ev)
      {
         OpenFileDialog dialog = sender as OpenFileDialog;
         ResultOpenOK = true; OpenFilename = dialog.FileName;
      }

      /// <summary>
      /// Replaces the whole previous selection, because the dialog allows several files and
      /// AddProject opens each of them.
      /// </summary>
      private void AddFileDialogFileOK(object sender, System.ComponentModel.CancelEventArgs ev)
      {
         OpenFileDialog dialog = sender as OpenFileDialog;
         AddFilenames.Clear();
         AddOK = true;
         var strFilenames = dialog.FileNames;
         foreach (var file in strFilenames)
         {
            AddFilenames.Add(file);
         }
      }

      /// <summary>
      /// Imports a foreign file into databaseFilename through an out-of-process host. The importer
      /// id must be in the accepted list and is compared in lower case. The database is created
      /// blank if missing, opened, and filled by the layer's ImportToDatabase. Every failure is
      /// logged and turns into an empty return value. The layer and host are released in finally,
      /// and the host process is then ended if it is still running.
      /// </summary>
      private string ImportToDatabase(
          string filename
          , string strProgId
          , bool bAppend
          , string databaseFilename)
      {
         dynamic dllHost = null;
         dynamic layerInstance = null;
         int importPid = -1;

         try
         {
            Logger.Info(String.Format("ImportToDatabase: {0} {1} {2}", filename, strProgId,databaseFilename ));
            // Ids outside this list throw at once; the catch below turns that into an empty return
            // value.
            if(strProgId.ToLower() != "mm_office.io_sop" &&
               strProgId.ToLower() != "mm_office.io_newsot" &&
               strProgId.ToLower() != "mm_office.io_gx1" && 
               strProgId.ToLower() != "mm_office.io_uff" &&
               strProgId.ToLower() != "mm_office.io_sdf" &&
               strProgId.ToLower() != "mm_office.io_gx1" &&
               strProgId.ToLower() != "mm_office.io_rpc")
                  throw new pelsaVioException(String.Format("ImportToDatabase {0}", filename));
            dllHost = CNetComFunctions.CreateActiveXExe("MpDllHoster.Application");

            if (dllHost != null)
            {
              // The host's process id is stored before anything else can throw, so the block after
              // finally can still end that process.
              importPid = dllHost.pid;

              layerInstance = dllHost.Create("UnManagedProjectSqlite.Layer");
               // Callers that go through CreateDatabaseFileName have already deleted an existing
               // target, so the import usually writes into a new blank database.
               if (!File.Exists(databaseFilename)) CNetFileAddins.CreateBlankDatabase(databaseFilename);

              layerInstance.Open(databaseFilename);
              if(!layerInstance.IsOpen) throw new pelsaVioException(String.Format("ImportToDatabase {0}", filename));

              bool bOk = layerInstance.ImportToDatabase(filename, strProgId, bAppend);
              if (!bOk)
              {
                 throw new pelsaVioException(String.Format("ImportToDatabase {0}", filename));
              }
            }
         }
         catch (Exception ex)
         {
            // Import errors are logged and an empty name is returned, so callers do not open a
            // database that may be empty or incomplete.
            Logger.Error(ex);
            databaseFilename = string.Empty;
         }
         finally
         {
          if (layerInstance != null)
          {
            layerInstance.Close();

            CNetComFunctions.ReleaseX86ComLibrary(layerInstance);
            layerInstance = null;
          }
          if (dllHost != null)
          {
            CNetComFunctions.ReleaseActiveXExe(dllHost);
            dllHost = null;
          }
        }

        // Ends the host process if it outlived its release. Any exception here is ignored, such as
        // the one Process.GetProcessById throws for a process that has already exited.
        try
        {
          if (importPid != -1)
          {
            var importProccess = System.Diagnostics.Process.GetProcessById(importPid);
            if (importProccess != null)
            {
              if (!importProccess.HasExited) importProccess.Kill();
            }
          }
        }
        catch(Exception)
        {
        }

        // The return value is the target database path passed in, or empty if the import failed.
        return databaseFilename;
      }

      /// <summary>
      /// Opens one file. Import extensions come first, and each returns as soon as its importer
      /// reports success; an importer that returns false falls through to the type check below,
      /// where such an extension is rejected with an exception. ".sop" files are converted to
      /// ".sop5" and then go on as ".sop5". ".sop5", backup and working-copy files are listed
      /// read-only, opened as a template, or opened through a working copy.
      /// </summary>
      private bool DoOpen(string filename, bool bReadOnly, bool bTemplate =false, bool bInit = false)
      {
         try
         {
            Logger.Debug(String.Format("Open {0}", filename));

            // Stored so the working folder can be restored if closing the current working copy
            // fails.
            string strLastWorkingFolder = FileDialogs.CWF;
            string a_ext = Path.GetExtension(filename);

            if (a_ext.ToLower() == ".sot")
            {
               if (OpenSotAsProject(filename))
                  return true;
            }
            if (a_ext.ToLower() == ".txt" || a_ext.ToLower() == ".csv")
            {
               if (OpenTextAsProject(filename))
                  return true;
            }
            if (a_ext.ToLower() == ".dat" || a_ext.ToLower() == ".sdf") // SDF
            {
               if (ImportOtherFilesAsProject(filename, "mm_office.io_sdf"))
                  return true;
            }
            if (a_ext.ToLower() == ".uff" || a_ext.ToLower() == ".unv")
            {
               if (ImportOtherFilesAsProject(filename, "mm_office.io_uff"))
                  return true;
            }
            if (a_ext.ToLower() == ".hdr")
            {
               if (ImportOtherFilesAsProject(filename, "mm_office.io_gx1"))
                  return true;
            }
            if (a_ext.ToLower() == ".csd" || a_ext.ToLower() == ".rpc" || a_ext.ToLower() == ".rsp" || a_ext.ToLower() == ".trn" || a_ext.ToLower() == ".drv")
            {
               if (ImportOtherFilesAsProject(filename, "mm_office.io_rpc"))
                  return true;
            }

            // Working copies and converted files are created in the working folder (CWF). A
            // writable open therefore moves CWF to the opened file's folder, or, for a template,
            // to the folder the new-project option names. A read-only open only adds its folder to
            // the search path.
            if (!bReadOnly)
            {
               if (bTemplate)
               {
                  XMLUse.Status useLayout = XMLUse.Current.OptionNewProjectStatus;
                  if (useLayout == XMLUse.Status.UserDefault) FileDialogs.CWF = RegistryItem.UserDataProjectsPath;
                  if (XMLUse.Status.UserDefined == useLayout) FileDialogs.CWF = XMLUse.Current.OptionNewProjectPath;
               }
               else if (FileDialogs.CWF != Path.GetDirectoryName(filename))
               {
                  FileDialogs.CWF = Path.GetDirectoryName(filename);
               }
            }
            else
            {
               //do not change layout in project data but add folder to search path for add opertion
               FileDialogs.AddF = Path.GetDirectoryName(filename);
            }

            ProjectType ePrjType = GetProjectType(filename);

            // A ".sop" is converted into a ".sop5" with the same base name. Example: C:\old\A.sop
            // with CWF D:\w becomes D:\w\A.sop5, or C:\old\A.sop5 when opened read-only. After the
            // import, filename is that ".sop5", so the type is read again and the open goes on as
            // SOP5.
            if (ePrjType == ProjectType.SOP && !bTemplate)
            {
               string database = CreateDatabaseFileName(filename);
              
               if (bReadOnly && !String.IsNullOrEmpty(database))
               {
                  // overwrite database filename, use opened file path
                  database = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileName(database));
               }
              
               // Empty when the user declined to overwrite an earlier conversion or cancelled the
               // conversion notice.
               if (String.IsNullOrEmpty(database))
                  return false;

               ShowWaitWindow(database, TT("Writing SOP5"));
               filename = ImportToDatabase(
                   filename
                   , "mm_office.io_sop"
                   , false
                   , database);

              
               if (String.IsNullOrEmpty(filename))
                  return false;

               ePrjType = GetProjectType(filename);
            }
            // A template cannot come from a ".sop"; this is reached only in template mode, because
            // a non-template ".sop" has already been converted above.
            if(ePrjType == ProjectType.SOP && bTemplate)
            {
               TopmostMessageBox.Show("Templates only from SOP5 files!", "Open As Template", TopmostMessageBox.MessageboxType.Info, TopmostMessageBox.MessageboxButtons.Ok);
               return false;
            }

            if ((ePrjType == ProjectType.SOP5)
                     || (ePrjType == ProjectType.SOP5_BAK)
                     || (ePrjType == ProjectType.ACTIVEWORKING))
            {
               // A read-only open only lists the file in the browser; the working project,
               // _currentProjectDatabase and the recent-files list stay unchanged.
               if (bReadOnly)
               {
                  //list initially the file but keep active working project unchanged
                  CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject, 
                     ProjectBrowserActionType.AddAsReadOnly, filename);
               }
               else
               {
                  string filenameAWProject = string.Empty;
                  // An "_ActiveWorking" file is itself the working copy and is opened as it is,
                  // without closing the current project or making a copy.
                  if(ePrjType == ProjectType.ACTIVEWORKING)
                  {
                     filenameAWProject = filename;
                  }
                  else
                  {
                     // The current working copy must be closed (and its file deleted) before
                     // another one is opened; if that fails, the working folder changed above is
                     // put back.
                     if (!CloseAWProject())
                     {
                        FileDialogs.CWF = strLastWorkingFolder;
                        return false;
                     }
                     // A template becomes a new NewProject working copy with no saved file behind
                     // it, which is why the recent-files list is updated only for non-template
                     // opens.
                     if (bTemplate && (ePrjType == ProjectType.SOP5))
                     {
                        ShowWaitWindow("New project from  template " + filename, "Loading ...");
                        filenameAWProject = CreateTemplate(filename);
                     }
                     else if (bTemplate && (ePrjType != ProjectType.SOP5))
                     {
                        TopmostMessageBox.Show("Templates only from SOP5 files!", "Open As Template", TopmostMessageBox.MessageboxType.Info, TopmostMessageBox.MessageboxButtons.Ok);
                        return false;
                     }
                     else
                     {
                        // Returns an empty name when the user cancels the question about an
                        // existing working copy, which ends the open below.
                        filenameAWProject = CreateWorkingCopy(filename, ePrjType);
                        ShowWaitWindow(filename, "Loading ...");
                     }
                     if (string.IsNullOrEmpty(filenameAWProject))
                     {
                        return false;
                     }
                     if (!bTemplate)
                     {
                        _manager.Mainframe.Menus.MostRecentProjectFiles.Load();
                        _manager.Mainframe.Menus.MostRecentProjectFiles.Push(filename, _manager,true);
                     }
                  }
                  UpdateMeasurementPropertiesIfRequired(filenameAWProject);
                  _manager.WorkingProject.Reset();
                  CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, filenameAWProject);
                  if (!String.IsNullOrEmpty(filenameAWProject)) _currentProjectDatabase = filenameAWProject;
                  // The dirty state left by the browser's Open refresh is read before the second
                  // Reset and set again as CHANGED afterwards, so a change made while opening is
                  // still reported.
                  bool bdirty = _manager.WorkingProject.IsDirty;

                  _manager.WorkingProject.Reset();
                  if (bdirty)
                  {
                     _manager.WorkingProject.SetDirty(netProjectWatcherStatus.CHANGED);
                  }
               }
            }
            else
            {
               // Every other extension ends here; OpenProject shows the exception, and AddProject
               // reports it for that file.
               throw new mpNetProjectException(String.Format(TT("Not an appropriate project file type! {0}"), filename));
            }
         }
         finally
         {
         }

         return true;
      }

      private void UpdateMeasurementPropertiesIfRequired(string database)
      {
          pelsaVio.ProjectBrowserHelper.UpdateMeasurementPropertiesIfRequired(database);
      }
      /// <summary>
      /// Loads the current default layouts file into the database; errors are only logged.
      /// </summary>
      private void LayoutOpen()
      {
        try
        {
          _manager.LayoutOpen(eLayoutOptions.AllFile, eLayoutFlags.AtDatabase,
             RegistryItem.ConfigDefaultsCurrentLayoutsFile);
        }
        catch (Exception ex)
        {
          Logger.Error(ex);
        }
      }
      #region private - import
      /// <summary>
      /// Opens a ".sot" file. If the user declines the conversion, an empty NewProject working copy
      /// is opened instead. Otherwise a working database named after the converted ".sop5" gets a
      /// workspace named after the file. The file is first tried as a recorder link; if that fails,
      /// the database is deleted and the file is imported as measurements into the same path. The
      /// result is opened directly as the working copy; the ".sop5" path itself is not written
      /// here.
      /// </summary>
      private bool OpenSotAsProject(string strFileName)
      {
         if (Path.GetExtension(strFileName).ToLower() != ".sot") return false;
         string strDatabse = "";
         string strDB = "";
         CloseAWProject();
         FileDialogs.CWF = Path.GetDirectoryName(strFileName);
         strDatabse = CreateDatabaseFileName(strFileName);

         // An empty name means the conversion was declined: CreateSmallNewProjectDatabase("")
         // falls back to a free NewProject working-copy name.
         if (strDatabse == "")
         {
            strDB = CreateSmallNewProjectDatabase(strDatabse);
            string prjId = DBH.GetDatabaseProjectId(strDB);
            string prjName = Path.GetFileNameWithoutExtension(strFileName);
            CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject,
                     ProjectBrowserActionType.Open, strDB);
            if (!string.IsNullOrEmpty(strDB)) _currentProjectDatabase = strDB;
            return true;
         }
         else
         {  
            // Example: a converted name D:\w\R.sop5 gives the working database
            // D:\w\R.sop5_ActiveWorking, built without a layout.
            strDB = CreateSmallNewProjectDatabase(strDatabse);
            string prjId = DBH.GetDatabaseProjectId(strDB);
            string prjName = Path.GetFileNameWithoutExtension(strFileName);
            string workspaceId = SQLiteWorkspace.AddNewWorkspace(prjId, prjName, "", strDB);

            if (CheckIsValidRecorderLink(strFileName))
            {
               Logger.Debug("Try to open SOT-file as recorder link.");
               if (AddNewRecorderLink(workspaceId, strFileName, strDB))
               {
                  CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, strDB);
                  if (!string.IsNullOrEmpty(strDB)) _currentProjectDatabase = strDB;
                  Logger.Debug("Open SOT-file as recorder link succeeded.");
                  return true;
               }
               Logger.Debug("Open SOT-file as recorder link not possible.");
            }

            // no valid recorder link: import sot as measurement
            if (System.IO.File.Exists(strDB))
            {
               // The database holding the failed link attempt is deleted, so ImportToDatabase
               // creates a blank one at the same path before importing.
               CloseAWProject(ProjectBrowserActionType.Close);
               DeleteFile(strDB);
            }
            Logger.Debug("Import SOT-file as measurements.");
            if (String.IsNullOrEmpty(ImportToDatabase(
                     strFileName
                     , "mm_office.io_newsot"
                     , false
                     , strDB)))
               return false;

            CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, strDB);
            if (!string.IsNullOrEmpty(strDB)) _currentProjectDatabase = strDB;
            Logger.Debug("Import SOT-file as measurements succeeded.");
            return true;

         }
      }


      /// <summary>
      /// Converts a ".txt" or ".csv" into the ".sop5" chosen by CreateDatabaseFileName. In viewer
      /// mode, a target that does not exist first has the reference database's tables dropped, and
      /// is then created blank with one project row. Import errors are only logged inside
      /// ImportText. For a text extension, true is returned on every path.
      /// </summary>
      private bool OpenTextAsProject(string strFileName)
      {
         if (Path.GetExtension(strFileName).ToLower() != ".txt" && Path.GetExtension(strFileName).ToLower() != ".csv") return false;
         String strDatabase = "";
         CloseAWProject();
         strDatabase = CreateDatabaseFileName(strFileName);
         if (_manager.IsAnalyzerViewer)
         {
            if (!File.Exists(strDatabase))
            {
               //delete all meta data
               string refDatabase = RegistryItem.ReferenceDatabaseFile;
               if (!string.IsNullOrEmpty(refDatabase)) DBH.DropAllTables(refDatabase);
               if (CNetFileAddins.CreateBlankDatabase(strDatabase))
               {
                  // add info to ref db (readonly):
                  CNetProject project = new CNetProject { FullPathName = strDatabase };
                  project.CommitToDatabase(eCommitType.Insert, strDatabase);
               }
            }
         }

         // The text importer writes into the database file directly; DoOpen then turns it into the
         // working copy.
         ImportText(strDatabase, strFileName);

         // The converted project is opened as a converted ".sop" is: through its working copy, so
         // closing deletes the copy and the converted file stays.
         DoOpen(strDatabase, false);
         return true;
      }


      /// <summary>
      /// Converts formats handled by ImportToDatabase into a ".sop5" in the working folder and
      /// opens it through DoOpen. A declined conversion (empty target) still returns true, so
      /// DoOpen stops without opening anything; only a failed import returns false.
      /// </summary>
      private bool ImportOtherFilesAsProject(string strFileName, string importerType)
      {
         bool bok = true;
         CloseAWProject();
         string strDatabase = CreateDatabaseFileName(strFileName);
         if (!string.IsNullOrEmpty(strDatabase))
         {
            if (String.IsNullOrEmpty(ImportToDatabase(
                      strFileName
                      , importerType
                      , false
                      , strDatabase)))
               return false;
            // Opened through its working copy, as a converted text file is, so closing deletes
            // the copy and the converted file stays.
            DoOpen(strDatabase, false);
         }
         return bok;
      }


      /// <summary>
      /// Closes the current working copy and creates a bare project database (project row only, no
      /// layout) as the new working copy. Without a name it takes a free NewProject name; otherwise
      /// it appends "_ActiveWorking" to the given name. The project watcher is pointed at it and
      /// reset. Failure to create throws.
      /// </summary>
      private string CreateSmallNewProjectDatabase(string fileName = "")
      {
         CloseAWProject(ProjectBrowserActionType.Close);
         string strNewProject;
         // is an empty project, create new working database

         XMLUse.Status useLayout = XMLUse.Current.OptionNewProjectStatus;
         if (fileName == "")
            strNewProject = CreateNewProjectFileName();
         else strNewProject = fileName + "_ActiveWorking";

         if (!CreateNewProjectDatabase(strNewProject, false))
         {
            throw new pelsaVioException(String.Format("CreateNewDatabase: {0}", strNewProject));
         }
         _manager.WorkingProject.TargetFilename = strNewProject;
         _manager.WorkingProject.Reset();
         return strNewProject;
      }

      /// <summary>
      /// Copies the template into a free NewProject working-copy name. With the RemoveData option,
      /// every row of the Workspaces table is deleted in one transaction; the file is then vacuumed
      /// to give back the freed space. Errors are logged and an empty string is returned, which
      /// DoOpen treats as failure.
      /// </summary>
      public string CreateTemplate(string strPathFileName)
      {
         try
         {
            string filenameAWProject = CreateNewProjectFileName();

            CopyAsActiveWorking(strPathFileName, filenameAWProject);
            if (XMLUse.Current.OptionOpenTemplate == XMLUse.TemplateOpen.RemoveData)
            {
               DBH.ExecuteDatabaseWithTransaction(filenameAWProject, String.Format("delete from {0}", ELSAVIO.Common.Database.Table.Workspaces.ToString()));
            }

            DBH.VacuumDatabase(filenameAWProject);

            return filenameAWProject;
         }
         catch (Exception ex)
         {
            Logger.Error(ex);
         }
         return "";
      }
      /// <summary>
      /// testing automation to inhibit message boxes
      /// </summary>
      /// <returns></returns>
      public static bool IsAutomationMode()
      {
         bool result = false;

         try
         {
            EventWaitHandle myHandle;
            // automatic recoginition, that instance is an automation and that message boxes must be supressed. 
            // AnalyzerViewerUnitTest library use this event handle.
            // This eventHandle must have been created before application started
            result = EventWaitHandle.TryOpenExisting("5651000a-1e19-4ca6-ad1e-2c830f911c28", out myHandle);

            // Only whether the named event exists decides the result; the handle opened for the
            // test is closed at once. Any exception counts as no automation.
            if (myHandle != null)
            {
               myHandle.Close();
               myHandle.Dispose();
            }
         }
         catch(Exception)
         {

         }

         return result;
      }

      /// <summary>
      /// Stores the working folder in the settings and deletes the current working copy; it returns
      /// true even when the deletion fails or throws.
      /// </summary>
      public bool ExitProject()
      {
            try
            {
               Logger.Info("ExitProject");
               XMLUse.Current.CurrentWorkingFolder = FileDialogs.CWF;
               if (System.IO.File.Exists(_currentProjectDatabase))
                  DeleteFile(_currentProjectDatabase);
               return true;
            }
            catch(Exception ex)
            {
               Logger.Error(ex);
            }
         return true;
      }

      public void SaveAsProject()
      {
         _repeatSaveAsProject = false;
         try
         {
            string strDatabase = _currentProjectDatabase;
            // Save-as needs an open working copy; the exception becomes the error message box
            // below.
            if (string.IsNullOrEmpty(strDatabase))
            {
               throw new mpNetProjectException("No active working file found");
            }

            SaveAsDialog(strDatabase, false);
         }
         catch (Exception ex)
         {
            System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("File not saved: {0} "), ex.Message), TT("Error Save - Project"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            Logger.Error(ex);
         }
      }

      /// <summary>
      /// Runs the save dialog until a confirmed save succeeds or the user cancels, and returns
      /// whether the last dialog was confirmed. A save under the working copy's own file name
      /// becomes a plain save; any other name goes to DoSaveAs, and its failure or an access error
      /// shows the dialog again.
      /// </summary>
      private bool SaveAsDialog(string strDatabase, bool bClose = false)
      {
         string saveAsPromptFile = string.Empty;
         do
         {
            ResultSaveAsOK = false;
            _repeatSaveAsProject = false;

            if (IsNewProject(strDatabase))
            { // propose a free "NewProject" file name
               // For an unsaved project the first proposal is NewProject2.sop5, because index is
               // increased before the first test. Example: if NewProject2.sop5 and
               // NewProject3.sop5 exist in the working folder, NewProject4.sop5 is proposed.
               int index = 1;
               do
               {
                  index++;
                  saveAsPromptFile = string.Format("{0}{1}{2}", Path.Combine(FileDialogs.CWF, _cstrStartProjectFileName), index.ToString(), ".sop5");
               }
               while (File.Exists(saveAsPromptFile));
               // Only the file name is handed to the dialog as the proposal; the full path was
               // used just for the existence test above.
               saveAsPromptFile = string.Format("{0}{1}{2}", _cstrStartProjectFileName, index.ToString(), ".sop5");
            }
            else
            {
               saveAsPromptFile = Path.GetFileName(GetSop5FileName(strDatabase));
            }

            FileDialogs.SaveAsPromptFile = saveAsPromptFile;
            FileDialogs.SaveFileDialog(FileDialogsType.ProjectSave, new CancelEventHandler(this.SaveFileDialogFileOK));
            if (ResultSaveAsOK && !_repeatSaveAsProject)
            {
               try
               {
                  // now call the updating within this module to have working browser context menu!
                  CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.SaveAs, "");

                  // Example: with D:\w\A.sop5_ActiveWorking open and D:\w\A.sop5 chosen, the names
                  // match, so the working copy is written back through SaveAWProject rather than
                  // copied onto itself.
                  if (SaveAsFilename + "_ActiveWorking" == strDatabase
                             && !IsNewProject(strDatabase))
                  {
                     // repeat button 'save' to save the active working database
                     SaveAWProject();
                  }
                  else
                  {
                     if (!DoSaveAs(SaveAsFilename, bClose))
                        _repeatSaveAsProject = true; 
                     else
                     {
                        // take over to ref.db
                        ELSAVIO.Common.DBH.UpdateProjectNameColumns(SaveAsFilename);
                     }
                  }
               }
               catch (UnauthorizedAccessException ex)
               {
                  System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), ex.Message);
                  _repeatSaveAsProject = true;

               }
            }
         }
         while (_repeatSaveAsProject && this.ResultSaveAsOK);
         return ResultSaveAsOK;
      }

      private void SaveFileDialogFileOK(object sender, System.ComponentModel.CancelEventArgs ev)
      {
         SaveFileDialog dialog = sender as SaveFileDialog;
         SaveAsFilename = dialog.FileName;
         ResultSaveAsOK = true;
      }
      /// <summary>
      /// A missing file counts as not locked. Opening with FileShare.None fails with an IOException
      /// while another handle is open; other exceptions, such as UnauthorizedAccessException, are
      /// passed on to the caller.
      /// </summary>
      private bool IsFileLocked(string filePath)
      {
        try
        {
          if (!File.Exists(filePath)) return false;
          using (File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
          {}
          return false;
        }
        catch (IOException)
        {
          return true;
        }
      }

      /// <summary>
      /// Cleans the chosen export name and keeps the dialog open (ev.Cancel) when the target is in
      /// use, so the user must pick another file. The chosen filter index is kept for the next
      /// export.
      /// </summary>
      private void ExportDialogFileOK(object sender, System.ComponentModel.CancelEventArgs ev)
      {
        SaveFileDialog dialog = sender as SaveFileDialog;
        string strfile = dialog.FileName;
        string[] parts = Path.GetFileName(strfile).Split('.');
        // Example: "data.csv.csv" splits into three parts whose last two are equal, so the last
        // extension is dropped and "data.csv" remains. The same happens when the second-to-last
        // part is an extension the export loader knows. "data.csv" has only two parts and stays as
        // it is.
        if (parts.GetLength(0) > 2 && (parts[parts.GetLength(0) - 1] == parts[parts.GetLength(0) - 2]
           || FileDialogs.GetExportLoaderIDFromExtension(parts[parts.GetLength(0) - 2]) != string.Empty))
        {
          strfile = Path.Combine(Path.GetDirectoryName(strfile), Path.GetFileNameWithoutExtension(strfile));
        }

        if (IsFileLocked(strfile))
        {
          System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), "Please select another file, " + strfile + " is currently in use.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
          ev.Cancel = true;
          return;
        }

        ev.Cancel = false;
        ExportTargetFilename = strfile;
        FileDialogs.ExportFilterIndex = dialog.FilterIndex;
        ExportOK = true;
      }


      /// <summary>
      /// Saves the working copy as a ".sop5". An existing target is backed up and then overwritten;
      /// a new target is copied from the working copy. The layout is stored in it and the file is
      /// vacuumed. Unless bAsClose is set, a working copy of the new file replaces the old one and
      /// the watcher restarts on it; with bAsClose the saved file becomes the current database and
      /// the old working copy is deleted. Tabbed toolbars are turned off during the save and
      /// restored in finally.
      /// </summary>
      private bool DoSaveAs(string Filename, bool bAsClose = false)
      {
         bool bTabbedToolbars = false;
         try
         {
            bTabbedToolbars = _manager.EnableTabbedToolbars;
            _manager.EnableTabbedToolbars = false;
            // Characters not valid in a file name are replaced with '_' before any test.
            string targetFileName = PathExtensions.ToValidFilename(Filename, '_');
            if (IsNewProject(targetFileName))
            {
               System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("\"{0}\" is not allowed as filename!"), _cstrStartProjectFileName), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               return false;
            }
            // The working folder follows the target's folder, because CreateWorkingCopyFileName
            // builds the new working copy in CWF.
            if (FileDialogs.CWF != Path.GetDirectoryName(targetFileName)) FileDialogs.CWF = Path.GetDirectoryName(targetFileName);
            ProjectType ePrjType = GetProjectType(targetFileName);
            if (ePrjType == ProjectType.SOP5)
            {
               // Backup on save
               string projectDatabase = _currentProjectDatabase;
               // The watcher is stopped before files are replaced; when not closing, it is started
               // again on the new working copy below.
               _manager.WorkingProject.Stop();

               // An existing project is first copied to a numbered backup, then overwritten with
               // the working copy by BackupActiveWorking.
               if (System.IO.File.Exists(targetFileName))
               {
                  // back up the existing project before overwriting it
                  string filenameBackup = GetBackupFileName(targetFileName);

                  BackupActiveWorking(targetFileName);

                  RevisioningDir.CleanDirectory(Path.GetFileNameWithoutExtension(targetFileName));
               }
               else
               {
                  // Create new project by active working project WITHOUT BACKUP         
                  System.IO.File.Copy(projectDatabase, targetFileName);
               }

               // save layouts to Project
               _manager.SaveCurrentLayoutToProject(RegistryItem.ConfigDefaultsSavedLayoutsFile, "", targetFileName, false, true);

               VacuumAWDatabase(targetFileName);

               if (!bAsClose)
               {

                  // Create new working copy
                  string filenameAWProject = CreateWorkingCopyFileName(targetFileName, ProjectType.SOP5);
                  // A working copy for the target may already exist, for example from an earlier
                  // session; it is replaced only if the user agrees, otherwise the save counts as
                  // failed.
                  if (System.IO.File.Exists(filenameAWProject))
                  {
                     DialogResult res = System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("The active working file {0} already exist! Overwrite?"), filenameAWProject),
                        TT("File exists"),
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question);
                     if (DialogResult.Yes == res)
                     {// if Exists = yes --> overwritte
                        CopyAsActiveWorking(targetFileName, filenameAWProject, true);
                     }
                     else
                        return false;
                  }
                  else
                  {
                     CopyAsActiveWorking(targetFileName, filenameAWProject);
                  }
                  CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject, ProjectBrowserActionType.SaveAs, filenameAWProject);
                  if (!string.IsNullOrEmpty(filenameAWProject)) _currentProjectDatabase = filenameAWProject;

                  // Example: saving the working copy of A as B.sop5 creates B.sop5_ActiveWorking
                  // and deletes A.sop5_ActiveWorking; a copy with the same path is kept.
                  if (System.IO.File.Exists(projectDatabase)
                      && filenameAWProject != projectDatabase)
                  {
                     DeleteFile(projectDatabase);
                  }
                  _manager.WorkingProject.TargetFilename = filenameAWProject;
                  _manager.WorkingProject.Start();
               }
               else
               {
                  _currentProjectDatabase = targetFileName;
                  if (System.IO.File.Exists(projectDatabase))
                     DeleteFile(projectDatabase);
               }

            
               // set active / mru file
               _manager.Mainframe.Menus.MostRecentProjectFiles.Load();
               _manager.Mainframe.Menus.MostRecentProjectFiles.Push(targetFileName, _manager, !bAsClose);
            }
            else
            {
               System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), TT("Not an appropriate project file type!"));
               return false;
            }
         }
         catch (Exception ex)
         {
            Logger.Error(ex);
            return false;
         }
         finally
         {
            _manager.EnableTabbedToolbars = bTabbedToolbars;
         }

         // A refused name, a declined overwrite, a wrong file type or a caught error returns
         // false, so the save dialog is shown again.
         return true;
      }
      /// <summary>
      /// Deletes a file and, while an IOException occurs, asks the user whether to retry. Answering
      /// No logs and warns and returns false. Any other exception is only logged and returns false.
      /// A missing file counts as deleted, because File.Delete does not throw for it.
      /// </summary>
      private bool DeleteFile(string strFile)
      {
         DialogResult Dialog_Result = DialogResult.Yes;
         while (Dialog_Result == DialogResult.Yes)
         {
            try
            {
               System.IO.File.Delete(strFile);
               return true;
            }
            catch (System.IO.IOException ex)
            {
               Dialog_Result = System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), ex.Message + "\r\n\r\n" + TT("Please close the application accessing the file.") + "\r\n\r\n" + TT("Retry?"), TT("Cannot delete file"), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
               Logger.Error(ex);
               return false;
            }
         }
         Logger.Error(String.Format("{0} not deleted!", strFile));
         System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), String.Format("{0} {1}", strFile, TT(" was not deleted.")), TT("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
         return false;
      }
      /// <summary>
      /// Copies a project to a working-copy path, overwriting only when bOW is set. Copy errors are
      /// thrown to the caller; otherwise the result is true.
      /// </summary>
      private bool CopyAsActiveWorking(string strFileName, string strAW, bool bOW = false)
      {
         System.IO.File.Copy(strFileName, strAW, bOW);
         FileInfo fileInfoAW = new FileInfo(strAW);
         // The read-only attribute is cleared so the working copy can be written even when the
         // source file was read-only.
         fileInfoAW.Attributes &= ~(FileAttributes.ReadOnly);
         System.IO.File.SetAttributes(strAW, fileInfoAW.Attributes);
         System.IO.File.SetCreationTime(strAW, System.DateTime.Now);
         return true;

      }
      /// <summary>
      /// Backs up the current content of strProjectFile, then overwrites it with the current
      /// working copy, so the saved project takes the working copy's state.
      /// </summary>
      private bool BackupActiveWorking(string strProjectFile)
      {
        CreateBackupFile(strProjectFile);
        System.IO.File.Copy(_currentProjectDatabase, strProjectFile, true);
        return true;

      }

      /// <summary>
      /// FileInfo.Length throws for a missing file, which is why the constructor tests existence
      /// first.
      /// </summary>
      private long GetFileSize(string file)
      {
         FileInfo fileInfo = new FileInfo(file);
         return fileInfo.Length;
      }

      /// <summary>
      /// Adds a workspace named after the SOT file to the project named in the reference database,
      /// then tries to link the file as a recorder. If linking fails, that workspace row is deleted
      /// from the current database. The method returns true either way.
      /// </summary>
      private bool AddNewRecorderLinkToNewWorkspace(string strSOTFile)
      {
         string databaseProjectId = DBH.GetDatabaseProjectIdFromReferenceDB();
         string projectName = Path.GetFileNameWithoutExtension(strSOTFile);
         string workspaceID = SQLiteWorkspace.AddNewWorkspace(databaseProjectId, projectName, "", "");

         if (!AddNewRecorderLink(workspaceID, strSOTFile, ""))
         {
            // recorder link not possible: remove ws without measurment and recorder if link not possible
            DBH.ExecuteDatabaseWithTransaction(_currentProjectDatabase, string.Format("delete from {0} where {1}='{2}'", ELSAVIO.Common.Database.Table.Workspaces, ELSAVIO.Common.Database.WorkspacesColumns._Id, workspaceID));
         }
         return true;
      }
      /// <summary>
      /// test if sot can be open as valid recorder
      /// </summary>
      /// <param name="strSOTFile"></param>
      /// <returns></returns>
      private bool CheckIsValidRecorderLink(string strSOTFile)
      {
         // The layer is created in a 32-bit COM process; the start and stop seconds it returns are
         // not used. An exception counts as an invalid file and is only logged; the layer is
         // closed and released in finally.
         dynamic layerInstance = null;
         try
         {
            int processId;
            layerInstance = CNetComFunctions.CreateX86ComLibrary("UnManagedMeasurementSqlite.Layer", out processId);
            int startSecons = 0;
            int stopSeconds = 0;
            if (!layerInstance.IsValidRecorderFile(strSOTFile, ref startSecons, ref stopSeconds))
               return false;
            return true; // sot can be opened
         }
         catch (Exception)
         {
            string str = String.Format("'{0}'{1} is not a valid recorder file.", strSOTFile, System.Environment.NewLine);
            Logger.Error(str);
            return false;
         }
         finally
         {
            if (layerInstance != null)
            {
               layerInstance.Close();
               CNetComFunctions.ReleaseX86ComLibrary(layerInstance);
               layerInstance = null;
            }
         }

      }

      /// <summary>
      /// Links a SOT file as a recorder into a workspace of strDatabase, or of the current working
      /// copy when strDatabase is empty. The import runs inside a transaction that is committed
      /// only when ImportRecorder succeeds. Exceptions are logged and shown in a message box, and
      /// false is returned; the layer is always closed and released.
      /// </summary>
      public bool AddNewRecorderLink(string strWorkSpaceID, string strSOTFile, string strDatabase = "")
      {
         dynamic layerInstance = null;
         try
         {
            int processId;
            layerInstance = CNetComFunctions.CreateX86ComLibrary("UnManagedMeasurementSqlite.Layer", out processId);
            layerInstance.Open(string.IsNullOrEmpty(strDatabase) ? _currentProjectDatabase : strDatabase);
            if (layerInstance.IsOpen)
            {
               layerInstance.BeginTransaction();

               if (layerInstance.ImportRecorder(strWorkSpaceID, strSOTFile))
               {
                  layerInstance.Commit();
                  return true; // sot has been linked
               }
            }
            return false;
         }
         catch (Exception)
         {
            string str = String.Format("'{0}'{1} is not a valid recorder file.", strSOTFile, System.Environment.NewLine);
            Logger.Error(str);
            System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), str, "Add Recorder Link",
               MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            return false;
         }
         finally
         {
            if (layerInstance != null)
            {
               layerInstance.Close();
               CNetComFunctions.ReleaseX86ComLibrary(layerInstance);
               layerInstance = null;
            }
         }
      }
     


      #region ImportDialog
      /// <summary>
      /// Imports a text file into the database through the text import controller; errors are only
      /// logged, so callers go on as if the import had worked.
      /// </summary>
      public void ImportText(string databaseFilename, string FileName)
      {
        try
        {
          taldaVel.ImportTextController layerInstance = new taldaVel.ImportTextController(_manager);
          layerInstance.ImportToWs(databaseFilename, false, FileName);
        }
        catch (Exception e)
        {
           Logger.Error(e);
        }
      }

      /// <summary>
      /// Offers to copy a file from a folder without write permission into the working folder and
      /// returns the path to open next. An existing copy is overwritten only after a backup and a
      /// second confirmation. Cancel in either dialog returns an empty string, which ends the open
      /// loop in OpenProject.
      /// </summary>
      private string HandleUnauthorizedAccessOpen(string strFileName)
      {
         string strFullPathFile = Path.GetFullPath(strFileName);
         DialogResult res = System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("{0}\r\nis not an appropiate working folder, because you don't have write-permission!\r\nDo you want to copy the file to\r\n{1}?"), Path.GetDirectoryName(strFileName), FileDialogs.CWF),
            TT("Working folder?"),
        System.Windows.Forms.MessageBoxButtons.OKCancel,
        System.Windows.Forms.MessageBoxIcon.Question);
         if (DialogResult.Cancel == res)
            return "";
         if (DialogResult.OK == res)
         {
            string strNewFile = Path.Combine(FileDialogs.CWF, Path.GetFileName(strFileName));
            if (!File.Exists(strNewFile))
            {
               File.Copy(strFileName, strNewFile);
               strFileName = strNewFile;
            }
            else
            {
               DialogResult res2 = System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("{0}\r\nalready exists. Do you want to overwrite?\r\nA backup file will be created."), strNewFile),
                    TT("Overwrite"),
                System.Windows.Forms.MessageBoxButtons.OKCancel);
               if (DialogResult.OK == res2)
               {
                  CreateBackupFile(strNewFile);
                  File.Copy(strFileName, strNewFile, true);
                  strFileName = strNewFile;
               }
               if (DialogResult.Cancel == res2)
                  return "";
            }
         }
         return strFileName;
      }
      /// <summary>
      /// Keeps asking for a folder until a test file can be written in it. Cancelling the folder
      /// dialog falls back to the user's Documents folder, which is tested in the same way. The
      /// working folder is updated only if it had to change; the method returns true once a
      /// writable folder is found.
      /// </summary>
      private bool HandleUnauthorizedAccessNew(string strFilePath)
      {
         bool bLoop = false;
         string strCurrentWorkingFolder = Path.GetDirectoryName(strFilePath);
         bool bChanged = false;
         do
         {
            bLoop = false;
            if (!IsAuthorisedDir(Path.Combine(strCurrentWorkingFolder, Path.GetFileName(strFilePath))))
            {
               System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("You have an unauthorized current working folder!Please choose a different one!{0}"), strCurrentWorkingFolder));
               FolderBrowserDialog folderDialog = new FolderBrowserDialog();
               if (DialogResult.OK == folderDialog.ShowDialog())
               {
                  strCurrentWorkingFolder = folderDialog.SelectedPath;
               }
               else
               {
                  strCurrentWorkingFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                  System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("The current working folder is set to {0}"), strCurrentWorkingFolder));
               }
               bChanged = true; bLoop = true;
            }
            else
            {
               if (bChanged) FileDialogs.CWF = strCurrentWorkingFolder;
               return true;
            }
         } while (bLoop);
         return false;
      }

      /// <summary>
      /// Check if full path for filename has a length larger than the maximum size that can be handled by Windows for file names
      /// </summary>
      /// <param name="strFilePath"></param>
      /// <returns></returns>
      public static bool CheckPathLength(string strFilePath)
      {
        // Example: D:\w\A.sop5_ActiveWorking is measured as D:\w\A.sop5, and any length over 230
        // characters is refused with a message.
        strFilePath = strFilePath.Replace("_" + "ActiveWorking",string.Empty);
          if (strFilePath.Length > 230) // max Windows path lenght is 260 - trim filename!
          {
              Logger.ErrorWithMessageBox("Selected path is too long (Windows limitation). Please choose different path.", "Error");
              return false;
          }

          return true;
      }
      /// <summary>
      /// A folder counts as writable when a test file can be created and deleted in the folder of
      /// strFilePath. A path that is too long gives false without a test. Any exception, such as a
      /// missing folder or denied access, is logged and gives false.
      /// </summary>
      public static bool IsAuthorisedDir(string strFilePath)
      {
         bool bRight = false;

         if (CheckPathLength(strFilePath))
         {
            try
            {
               // The test file's name comes from the current time to the second.
               string strFilePathTestDir = Path.Combine(Path.GetDirectoryName(strFilePath), "TFA" + DateTime.Now.ToString("_yyyyMMdd_HHmmss"));
               using (FileStream fs = new FileStream(strFilePathTestDir, FileMode.Create))
               {
                  using (TextWriter tw = new StreamWriter(fs))
                  {
                     tw.WriteLine("123");
                  }
               }
               File.Delete(strFilePathTestDir);
               bRight = true;
            }
            catch (UnauthorizedAccessException ex)
            {
               Logger.Error(ex);
               bRight = false;
            }
            catch (Exception ex)
            {
               Logger.Error(string.Format("{0} Exception {1}", strFilePath, ex));
               bRight = false;
            }
            if (!bRight)
            {
               Logger.Info("Not authorised, please choose a different folder");
               return bRight;
            }
         }
         return bRight;
      }
      /// <summary>
      /// Compares the lower-cased extension. Example: "A.sop5_ActiveWorking" has the extension
      /// ".sop5_ActiveWorking", which lowered gives ACTIVEWORKING, and ".sop5_Backup" gives
      /// SOP5_BAK. Every other extension keeps default(ProjectType), which is 0.
      /// </summary>
      private ProjectType GetProjectType(string Filename)
      {
         var projectType = default(ProjectType);
         string strFileExt = Path.GetExtension(Filename);
         strFileExt = strFileExt.ToLower();
         if (strFileExt == ".sop") projectType = ProjectType.SOP;
         if (strFileExt == ".sop5") projectType = ProjectType.SOP5;
         if (strFileExt == ".sop5" + "_Backup".ToLower()) projectType = ProjectType.SOP5_BAK;
         if (strFileExt == ".sop5" + "_ActiveWorking".ToLower()) projectType = ProjectType.ACTIVEWORKING;
         return projectType;
      }

      /// <summary>
      /// Returns the ".sop5" path a converted file will be written to: the working folder plus the
      /// source's base name. If that file exists, the user can back it up and replace it, or
      /// cancel; in automation mode it is deleted without a backup. The conversion notice can also
      /// cancel. Cancelling returns an empty string.
      /// </summary>
      private string CreateDatabaseFileName(string strName)
      {
         string strTargetDir = FileDialogs.CWF;
         string strNewFile = "";

         string fileName = Path.GetFileNameWithoutExtension(strName);
         // Example: C:\in\run.sop with working folder D:\w gives D:\w\run.sop5.
         strNewFile = Path.Combine(strTargetDir, fileName + ".sop5");
         if (System.IO.File.Exists(strNewFile))
         {
            if (!IsAutomationMode())
            {
               if (System.Windows.Forms.DialogResult.Cancel == System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("A converted version of this file {0} (*.SOP5) already exists. Do you want to create a backup file and convert again?"), strName),
                    TT("Open a SOP project"),
                    System.Windows.Forms.MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
               {
                  return string.Empty;
               }
               CreateBackupFile(strNewFile);
               DeleteFile(strNewFile);
            }
            else
            {
               DeleteFile(strNewFile);
            }
         }

         // The notice is shown only while the option is on; ticking "Don't show this message
         // again" switches the option off.
         if (XMLUse.Current.OptionShowDialogConvert)
         {
            DialogResult res = DialogResult.OK;
            CheckMessageBox cb = null;
            if (!IsAutomationMode())
            {
               cb = new CheckMessageBox(TT("Converting a SOP project"),
                   string.Format(TT("Your file will be converted to {0} and the chosen file will not be changed."), strNewFile),
                     TT("Don't show this message again"), TT("OK"), TT("Cancel"))
               {

                  StartPosition = FormStartPosition.CenterScreen,
               };
               res = cb.ShowDialog(MainWin32Window.Get());
               if (!(DialogResult.OK == res))
               {
                  return string.Empty;
               }
               else if (cb.IsChecked) XMLUse.Current.OptionShowDialogConvert = false;
            }

         }
         return strNewFile;
      }

      /// <summary>
      /// Builds the working-copy path in the working folder from a ".sop5" or ".sop5_Backup" name;
      /// any other extension throws. Example: C:\p\A.sop5 with CWF D:\w gives
      /// D:\w\A.sop5_ActiveWorking. A backup file X.sop5_Backup is first renamed to X.sop5, giving
      /// D:\w\X.sop5_ActiveWorking.
      /// </summary>
      private string CreateWorkingCopyFileName(string srcFileName, ProjectType prjType)
      {
         string strWorkingCopyFileName = string.Empty;

         // strFileName must be fully qualified path, as eg. c:\path\Anlegen.sop5

         if (prjType == ProjectType.SOP5_BAK)
         {
            // remove backupdata extension to create _ActiveWorking file
            srcFileName = Path.GetFileNameWithoutExtension(srcFileName) + ".sop5";
         }

         string strFileExt = Path.GetExtension(srcFileName);
         strFileExt = strFileExt.ToLower();
         if (strFileExt != ".sop5") throw new mpNetProjectException(String.Format("Wrong file extension {0} ({1})", strFileExt, srcFileName));

         strWorkingCopyFileName = Path.Combine(FileDialogs.CWF, Path.GetFileName(srcFileName) + "_" + "ActiveWorking");
         return strWorkingCopyFileName;
      }

      /// <summary>
      /// Creates the working copy for a saved project or backup. When a non-empty working copy
      /// already exists, Yes keeps it with its earlier edits, No replaces it with a fresh copy of
      /// the source, and Cancel returns an empty string, which makes DoOpen fail.
      /// </summary>
      private string CreateWorkingCopy(string srcFileName, ProjectType prjType)
      {
         Logger.Info("CreateWorkingCopy - Begin");
         string strWorkingCopyFileName = CreateWorkingCopyFileName(srcFileName, prjType);
         if (string.IsNullOrEmpty(strWorkingCopyFileName))
            return "";

         if (System.IO.File.Exists(strWorkingCopyFileName))
         {
            if (new FileInfo(strWorkingCopyFileName).Length == 0)
            {
               // the working copy could the aborted import and is empty: remove
               System.IO.File.Delete(strWorkingCopyFileName);
            }
            else
            {
               DialogResult res = System.Windows.Forms.MessageBox.Show(MainWin32Window.Get(), string.Format(TT("The file {0} already exist!\r\n\r\rDo you want to restore the existing file?\r\n\r\n'Yes' to re-open the existing working-copy-file\r\n'No' to delete the existing working-copy-file and open the original file\r\n'Cancel' to cancel"), strWorkingCopyFileName),
                 "Working_Copy file already exists", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
               switch (res)
               {
                  case DialogResult.Yes: break; // no copy needed
                  case DialogResult.No:
                     System.IO.File.Delete(strWorkingCopyFileName);
                     CopyAsActiveWorking(srcFileName, strWorkingCopyFileName);
                     break;
                  case DialogResult.Cancel:
                  default:
                     strWorkingCopyFileName = string.Empty;
                     break;
               }
            }
         }
         else
         {
            CopyAsActiveWorking(srcFileName, strWorkingCopyFileName);
         }
         Logger.Info("CreateWorkingCopy - End");
         return strWorkingCopyFileName;
      }

      /// <summary>
      /// Case-sensitive compare of the name without its last extension. Example:
      /// "NewProject.sop5_ActiveWorking" gives "NewProject" and counts as new; "NewProject2.sop5"
      /// does not.
      /// </summary>
      private bool IsNewProject(string strProject)
      {
         string filename = Path.GetFileNameWithoutExtension(strProject);
         return String.Compare(filename, _cstrStartProjectFileName) == 0;
      }



      /// <summary>
      /// Closes the measurements editor tab first and then deletes the current working copy. The
      /// action argument does not change what happens here.
      /// </summary>
      private bool CloseAWProject(ProjectBrowserActionType anActionType = ProjectBrowserActionType.None)
      {
         string database = _currentProjectDatabase;
         if (string.IsNullOrEmpty(database))
         {
            // There is no more working project
            Logger.Info("No open file to close");
            return true;
         }

         RefreshBrowserOnClosingTabControlProject("mpmeasurementseditor.application");

         // CloseAWProject always returns true, even when the delete fails; only then does
         // _currentProjectDatabase keep the old path.
         if (DeleteFile(database)) _currentProjectDatabase = string.Empty;
         return true;
      }

      /// <summary>
      /// An unsaved NewProject working copy is sent to the save-as dialog; any other one is written
      /// back to its ".sop5" through SaveModifications and stays open.
      /// </summary>
      private void SaveAWProject()
      {
         string workWorkingFileName = _currentProjectDatabase;
         if (string.IsNullOrEmpty(workWorkingFileName)) throw new mpNetProjectException("No active working file to save");

         if (IsNewProject(workWorkingFileName))
         {
            SaveAsDialog(workWorkingFileName);
         }
         else
         {
            // unload specific active working
            CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject,
                      ProjectBrowserActionType.Save, workWorkingFileName);
            SaveModifications(workWorkingFileName, true);
         }
      }

      /// <summary>
      /// Builds a free backup name in the working folder from the file's base name, its last write
      /// time and ".sop5_Backup". If that name is taken, "_2", "_3" and so on are appended until
      /// one is free.
      /// </summary>
      private string GetBackupFileName(string strFile)
      {
         string strBackupAdd = string.Empty;
         string strFilenameBackup = string.Empty;
         string strBackupMod = File.GetLastWriteTime(strFile).ToString("_yyyyMMdd_HHmmss");
         int index = 2;
         do
         {
            strFilenameBackup = Path.Combine(FileDialogs.CWF, Path.GetFileNameWithoutExtension(strFile) + strBackupMod + strBackupAdd + ".sop5" + "_Backup");
            if (!File.Exists(strFilenameBackup)
               )
            {
               // current changed filename has been checked: not yet backup existing
               break;
            }
            strBackupAdd = "_" + index.ToString();
            index++;
         }

         while (true);

         return strFilenameBackup;

      }
      /// <summary>
      /// Copies the file to a free backup name only if it exists, and gives the backup the current
      /// time as its creation time.
      /// </summary>
      private void CreateBackupFile(string strNewFile)
      {
         string strFilenameBackup = GetBackupFileName(strNewFile);

         if (File.Exists(strNewFile))
         {
            File.Copy(strNewFile, strFilenameBackup);
            File.SetCreationTime(strFilenameBackup, System.DateTime.Now);
         }

         RevisioningDir.CleanDirectory(Path.GetFileNameWithoutExtension(strNewFile));
      }



      private void SaveModifications(string strAWProjectFile, bool bSave)
      {
         // The steps run in order: layouts are saved into the working copy, the browser stores
         // properties, the working copy is vacuumed, and the ".sop5" is backed up and overwritten
         // with the working copy. The watcher is then reset, and without bSave the working copy is
         // stopped and deleted.
         string strFile = GetSop5FileName(strAWProjectFile);
         if (string.IsNullOrEmpty(strFile))
         {
            throw new mpNetProjectException(String.Format(TT("No file name, file can't be saved!")));
         }
       
         // save layouts to Project
         _manager.SaveCurrentLayoutToProject(RegistryItem.ConfigDefaultsSavedLayoutsFile, "", strAWProjectFile, false, true);

         // save properties
         CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Persistency, strAWProjectFile);

         // recompact after overwriting of layout and properties (blob)
         VacuumAWDatabase(null);

         // save csp
         BackupActiveWorking(strFile);

         _manager.WorkingProject.Reset();

         if (!bSave)
         {
            _manager.WorkingProject.Stop();
            DeleteFile(strAWProjectFile);
         }
      }
      /// <summary>
      /// Expect sop5 file name with extension '.sop5_ActiveWorking'
      /// </summary>
      /// <param name="strAWProjectFile"></param>
      /// <returns>the filename excluding .sop5_ActiveWorking</returns>
      private string GetSop5FileName(string strAWProjectFile)
      {
         // String.Replace removes every "_ActiveWorking" in the path, not only the suffix.
         // Example: D:\w\A.sop5_ActiveWorking gives D:\w\A.sop5.
         return strAWProjectFile.Replace("_" + "ActiveWorking", string.Empty);
      }

      /// <summary>
      /// Expect sop5 file name with extension '.sop5_ActiveWorking'
      /// </summary>
      /// <param name="strAWProjectFile"></param>
      /// <returns>the file name without directory and excluding .sop5_ActiveWorking</returns>
      private string GetSop5FileNameOnly(string strAWProjectFile)
      {
         // Example: D:\w\A.sop5_ActiveWorking gives A.sop5, which CreateNewProjectDatabase uses as
         // the project name.
         return Path.GetFileName(strAWProjectFile.Replace("_" + "ActiveWorking", string.Empty));
      }

      



      private void RefreshBrowserOnClosingTabControlProject( string aProgId)
      {
         Logger.Trace("TabControlProject: " + aProgId);

         // unload specific active working
         CNetManagerOperations.RefreshBrowser(_manager, ProjectBrowserSectionType.eTabControlProject,
                  ProjectBrowserActionType.Close, aProgId);
         // Processes pending window messages before CloseAWProject goes on to delete the working
         // copy.
         Application.DoEvents();
      }


      /// <summary>
      /// Returns CWF\NewProject.sop5_ActiveWorking when that file does not exist. Otherwise it
      /// takes the first index from 1 for which neither NewProjectN.sop5 nor its working copy
      /// exists. Example: if NewProject.sop5_ActiveWorking and NewProject1.sop5 exist, the result
      /// is NewProject2.sop5_ActiveWorking.
      /// </summary>
      private string CreateNewProjectFileName()
      {
         string strAWProjectFile = Path.Combine(FileDialogs.CWF, _cstrStartProjectFileName + ".sop5");
         strAWProjectFile += "_" + "ActiveWorking";

         string filename = string.Empty;
         if (File.Exists(strAWProjectFile))
         {
            // try to get a free index
            int index = 1;
            while ( true)
            {
               string indexedName = string.Format("{0}{1}", _cstrStartProjectFileName, index);
               filename = Path.Combine(FileDialogs.CWF, indexedName + ".sop5");

               strAWProjectFile = filename + "_" + "ActiveWorking";
               if (File.Exists(filename) || File.Exists(filename + "_ActiveWorking"))
               {
                  index++;
                  continue;
               }
               break;
            }
         }
         return strAWProjectFile;
      }
      /// <summary>
      /// Sets the working folder from the new-project option, makes sure it can be written (an
      /// empty string is returned if not), and creates a full project database with layout under a
      /// free NewProject working-copy name. A failed creation throws.
      /// </summary>
      private string CreateNewProject()
      {
         XMLUse.Status useLayout = XMLUse.Current.OptionNewProjectStatus;
         if (useLayout == XMLUse.Status.UserDefault) FileDialogs.CWF = RegistryItem.UserDataProjectsPath;
         if (XMLUse.Status.UserDefined == useLayout) FileDialogs.CWF = XMLUse.Current.OptionNewProjectPath;

         if (!HandleUnauthorizedAccessNew(Path.Combine(FileDialogs.CWF,
                                                    _cstrStartProjectFileName + ".sop5")))
            return string.Empty;

         string strAWProjectFile =CreateNewProjectFileName();

         if (!CreateNewProjectDatabase(strAWProjectFile, true))
         {
            throw new pelsaVioException(String.Format("CreateNewDatabase: {0}", strAWProjectFile));
         }
         return strAWProjectFile;
      }



      /// <summary>
      /// Creates the SQLite file, connects, and inserts one project row. The project name is the
      /// file name without "_ActiveWorking", for example "A.sop5". With bAllElements a layout is
      /// added and loaded. Failures are thrown rather than returned.
      /// </summary>
      public bool CreateNewProjectDatabase(
          string databaseFilename
          , bool bAllElements
          )
      {
        CNetSqLiteDatabase sqlite = null;
        bool bOk = false;
        try
        {
          Logger.Info(String.Format("CreateNewProjectDatabase {0}", databaseFilename));
          sqlite = new CNetSqLiteDatabase();
          if (!sqlite.Initialize()) throw new pelsaVioException("SqLiteDatabase.Initialize");
          if (!sqlite.Create(databaseFilename)) throw new pelsaVioException(String.Format("SqLiteDatabase.Create: {0}", databaseFilename));
          if (!sqlite.Connect(databaseFilename)) throw new pelsaVioException(String.Format("SqLiteDatabase.Connect: {0}", databaseFilename));

          /* project */
          CNetSqLiteProjects.CManagedSqLiteProject project = new CNetSqLiteProjects.CManagedSqLiteProject();

          string strPrjUid = project.Id;
          project.FullPathName = databaseFilename;
          project.Name = GetSop5FileNameOnly(databaseFilename).Trim();

          if (!sqlite.Projects.AddSqLiteProject(project, sqlite.Projects.TableName)) throw new pelsaVioException("AddSqLiteProject");
          // The connection is closed before the layout step, because AddXMLLayoutFileToDatabase
          // opens its own connection to the same file.
          sqlite.Close();
          sqlite = null;

          // A layout that cannot be added is only reported inside AddXMLLayoutFileToDatabase; the
          // project is still created without it.
          if (bAllElements)
          {
            string strLayout = GetLayoutForNewProject();
            AddXMLLayoutFileToDatabase(strLayout, databaseFilename);
            _manager.LoadLayoutFromCurrentProject(databaseFilename, "", "");
          }
          bOk = true;
        }
        finally
        {
           if(sqlite != null)
          {
            sqlite.Close();
          }
        }

        return bOk;
      }

         /// <summary>
         /// Vacuums only while the clean-on-save option is on; a null or empty name means the
         /// current working copy.
         /// </summary>
         private void VacuumAWDatabase(string dbFilename = null)
      {
         if (XMLUse.Current.OptionAlwaysCleanDBOnSave)
         {
        DBH.VacuumDatabase(string.IsNullOrEmpty(dbFilename) ? _currentProjectDatabase : dbFilename);
        }
      }
      private void ShowWaitWindow(string labeltext, string title)
      {
          /*using progressmanager insted*/
      }
      #endregion

      #endregion

      #endregion

   }
}
