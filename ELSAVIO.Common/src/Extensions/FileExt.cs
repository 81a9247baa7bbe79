/*
 * Searches the directory part of the given path and all its subdirectories for a file with the
 * same name, and returns the first path found, or an empty string when the directory or the file
 * is missing.
 */
using System;
using ELSAVIO.Common.Logging;
using System.IO;

namespace ELSAVIO.Common.Extensions
{
	public static class FileExt
	{
		public static string ExistsInDirectoryOrSubDirectories(string fileName)
		{
			string retString = String.Empty;
			string dirname = Path.GetDirectoryName(fileName);
			if (Directory.Exists(dirname))
			{
				string filename = Path.GetFileName(fileName);
				string[] files = Directory.GetFiles(dirname, filename, SearchOption.AllDirectories);
				if (files.Length > 0)
				{
					retString = files[0]; 
				}
			}
			return retString;
		}
	}
}
