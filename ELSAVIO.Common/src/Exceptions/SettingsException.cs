/*
 * Recognises exceptions from the .NET configuration system and deletes the current user's
 * configuration file. IsConfigurationException classifies a caught exception. The deleting method
 * gets its path from GetConfigurationFilename, which also accepts the file name carried by a load
 * failure, and then removes that file.
 */
using System;
using System.IO;
using System.Configuration;

using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common.Exceptions
{
    public class SettingsException
    {
        private static bool IsConfigurationErrorsException(Exception ex)
        {
            // Exact type match, so classes derived from ConfigurationErrorsException are not
            // counted here.
            if (ex.GetType() == typeof(ConfigurationErrorsException))
            {
                return true;
            }
            return false;
        }

        private static bool IsConfigurationNamepsace(Exception ex)
        {
            if (ex.Source == typeof(Configuration).Namespace)
            {
                return true;
            }
            return false;
        }

        public static bool IsConfigurationException(Exception ex)
        {
            // A null exception throws inside the checks, and the catch logs it and returns false.
            try
            {
                if (IsConfigurationErrorsException(ex) || IsConfigurationNamepsace(ex))
                {
                    return true;
                }
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
            }
            return false;
        }

        /// <summary>
        /// Returns true only after deleting an existing file, and false when no path is found or
        /// the file is absent. Errors from File.Delete propagate to the caller.
        /// </summary>
        public static bool ApplyFix()
        {
            var filename = GetConfigurationFilename();
            if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
            {
                File.Delete(filename);
                Logger.Warn("Config file [" + filename + "] has been deleted");
                return true;
            }
            return false;
        }

        private static string GetConfigurationFilename()
        {
            string file = string.Empty;
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                file = config.FilePath;
            }
            catch (ConfigurationErrorsException ex)
            {
                // When the file cannot be parsed, the exception still names the failing file, so
                // that path is returned for deletion; other exception types propagate.
                file = ex.Filename;
            }
            return file;
        }
    }
}
