/*
 * Deletes surplus backups of one file from FileDialogs.CWF when automatic deletion is on, keeping
 * at most the configured number; a negative limit disables deletion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace pelsaVio
{
	public static class RevisioningDir
	{
		//-------------------------------------------------------------------------
		public static void CleanDirectory(string FileName)
		{
            if (!XMLUse.Current.OptionAutoDelete) return;
			
			int optionNumKeptBackupFiles = XMLUse.Current.OptionNumKeptBackupFiles;
			if (optionNumKeptBackupFiles < 0)
				return;
			
			string[] filesBackup = Directory.GetFiles(FileDialogs.CWF, FileName + "_????????_??????.sop5_Backup");
			int count = filesBackup.Count();
			if (count > optionNumKeptBackupFiles)
			{
				List<string> fileList = new List<string>(filesBackup);
				// Files are deleted in ascending name order. Example: 5 matches with a limit of 3
				// delete the first two, as count drops 5→4→3.
				fileList.Sort();
				foreach (string FilePath in fileList)
				{
					File.Delete(FilePath);
					if (--count <= optionNumKeptBackupFiles)
						break;
				}
			}
		}
	}
}
