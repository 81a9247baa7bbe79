using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Logging;

namespace zalteNia
{
    public class Operations
    {
        #region file specific
        /// <summary>
        /// Returns true only if the file's assembly name can be read; a missing file, a native DLL
        /// or a load failure is logged as a warning and gives false.
        /// </summary>
        public bool IsManagedDLL(string strAssemblyFilename)
        {
            AssemblyName oAssemblyName = null;

            try
            {
                oAssemblyName = AssemblyName.GetAssemblyName(strAssemblyFilename);
            }
            catch (FileNotFoundException e) //If the file cannot be found.
            {
                ELSAVIO.Common.Logging.Logger.Warn($"The file cannot be found. IsMangedDLL: File <{strAssemblyFilename}>");
                ELSAVIO.Common.Logging.Logger.Warn(e);
            }
            catch (BadImageFormatException e) //If the file is not an assembly.
            {
                ELSAVIO.Common.Logging.Logger.Warn($"The file is not an assembly. IsMangedDLL: File <{strAssemblyFilename}>");
                ELSAVIO.Common.Logging.Logger.Warn(e);
            }
            catch (FileLoadException e) //If the assembly has already been loaded.
            {
                ELSAVIO.Common.Logging.Logger.Warn($"The assembly has already been loaded. IsMangedDLL: File <{strAssemblyFilename}>");
                ELSAVIO.Common.Logging.Logger.Warn(e);
            }

            return oAssemblyName != null;
        }
        #endregion

        #region lean NET
        /// <remarks>
        /// GC.Collect() is necessary for proper operation of this method.
        /// </remarks>
        public static void ReleaseObject(Object obj)
        {
            try
            {
                Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 59, "ReleaseObject");
                obj = null;
            }
            finally
            {
                GC.Collect();
            }
        }
        #endregion

        #region(FileHandlers)
        /// <summary>
        /// First tries rootName as it is, then "&lt;name&gt;.&lt;timestamp&gt;.&lt;ext&gt;", then
        /// adds a counter, for example "log.2020-01-02T030405.0001.txt", until a new file can be
        /// created. It returns null when a counted name is free but cannot be created, for example
        /// when the folder does not exist or is not writable.
        /// </summary>
        public static FileStream CreateFileWithUniqueName(DirectoryInfo dir, string rootName)
        {
            FileStream fs = TryCreateFile(dir, rootName);
            if (fs == null)
            {
                string timeStamp = DateTime.Now.ToString("yyyy-MM-ddTHHmmss");
                string rootFileName = Path.GetFileNameWithoutExtension(rootName);
                string ext = Path.GetExtension(rootName);
                // A name without an extension gets ".dat".
                if (string.IsNullOrEmpty(ext)) ext = ".dat";

                // Removes the leading dot, because the format strings add their own.
                ext = ext.Substring(1);

                string fileName = String.Format("{0}.{1}.{2}", rootFileName, timeStamp, ext);

                fs = TryCreateFile(dir, fileName);
                if (fs == null)
                {
                    int index = 0;
                    do
                    {
                        fileName = String.Format("{0}.{1}.{2:0000}.{3}", rootFileName, timeStamp, ++index, ext);
                        fs = TryCreateFile(dir, fileName);

                    } while (fs == null && File.Exists(Path.Combine(dir.FullName, fileName)));
                }
            }

            return fs;
        }

        /// <summary>
        /// Returns null if the file already exists or cannot be created. CreateNew with
        /// FileShare.None makes sure an existing file is never opened or overwritten.
        /// </summary>
        private static FileStream TryCreateFile(DirectoryInfo dir, string fileName)
        {
            FileStream fs = null;
            try
            {
                var path = Path.Combine(dir.FullName, fileName);
                if (!File.Exists(path))
                {
                    fs = new FileStream(path, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 114, "TryCreateFile");
                fs = null;
            }
            return fs;
        }
        #endregion
    }
}
