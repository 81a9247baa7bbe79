/*
 * Loads per-component translation tables from XML files named "<component>.<culture>.xml" in one
 * folder and switches the current thread's culture. The constructor scans the folder into a map
 * from culture name to language display name. Load takes one of those display names, maps it back
 * to a culture name, reads that file's Entry elements into a string table, and sets the thread
 * cultures. GetString returns texts only after a Load has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace  SmartOfficeInterfaces
{
	public class Localization
	{
		#region " public variables "
		#endregion " public variables "

		#region " protected variables "
		/// <summary>
		/// Set only by a successful Load. GetString returns empty while it is null.
		/// </summary>
		private System.Globalization.CultureInfo m_ci = null ;

		/// <summary>
		/// After Load this holds either the thread's previous UI culture name or the culture name
		/// that was switched to.
		/// </summary>
		private string _strCultureInfo = "";
		private string _strComponentName = "";

		/// <summary>
		/// Language files are searched directly in this folder. Paths are built by plain
		/// concatenation, so the value must end with a backslash.
		/// </summary>
		private String _LanguagesFolder = @"C:\DEVELOP\DotNet\Labs\Settings\Localization\";
		/// <summary>
		/// _Items maps entry ids to texts for the loaded language. _Languages maps culture names to
		/// display names without the region, for example "de-DE" to "German" when display names are
		/// in English.
		/// </summary>
		private Dictionary<string, string> _Items = new Dictionary<string, string>();
		private Dictionary<string, string> _Languages = new Dictionary<string, string>();
		#endregion " protected variables "




		#region " public methods "

		//----------------------------------------------------------------------
		public 	Localization(string strComponentName)		
		{
			m_ci = null;

			_strCultureInfo = "";

            _strComponentName = strComponentName;

			// The folder is scanned only here, so files added later are not listed.
			LoadLanguages();
		}
		//----------------------------------------------------------------------
		~Localization()
		{
			CleanUp();
		}
		//----------------------------------------------------------------------
		public Dictionary<string,string> GetAllCountryLanguages()
		{
			// Returns the live dictionary, so changes made by a caller also affect the lookup in
			// GetLanguageID.
			return _Languages;
		}// END function

		//----------------------------------------------------------------------
		private void LoadLanguages()
		{
			//determine all available culture info files 
			System.Globalization.CultureInfo ci = null;
			String oName="";
			string strLanguage="";
			String[] CultureStringArray = null;
			String strPath="";

			if (_strComponentName == string.Empty) return;

          			
			_Languages.Clear();

			DirectoryInfo dir = new DirectoryInfo(_LanguagesFolder);

			if (dir.Exists)
			{
				FileInfo[] files = dir.GetFiles();

				if (files.Length > 0)
				{
					foreach (FileInfo f in files)
					{
						strPath=GetFileName(f.Name);
						// Example: "Viewer.de-DE.xml" splits into "Viewer", "de-DE" and "xml".
						// Names with fewer than three parts are skipped. Longer names such as
						// "Viewer.de-DE.old.xml" still count, because only the first two parts are
						// used.
						CultureStringArray = strPath.Split('.');

					
						long count = CultureStringArray.GetLength(0);
						if (count < 3) continue;
						// Files of other components are skipped.
						if (!string.Equals(CultureStringArray[0], _strComponentName, StringComparison.OrdinalIgnoreCase)) continue;

						oName = CultureStringArray[1].Trim();

                        // A file whose middle part is not a known culture name is skipped.
                        try { ci = new CultureInfo(oName); }
                        catch (ArgumentException) { continue; }
						
						if (ci != null)
						{
							strLanguage = ci.DisplayName;
							// "German (Germany)" becomes "German": the region in parentheses is
							// cut off, so cultures of the same language share a display name.
							CultureStringArray = strLanguage.Split('(');
							// Several files for one culture, such as "Viewer.de-DE.xml" and
							// "Viewer.de-DE.bak", add a single entry.
							if (!_Languages.ContainsKey(ci.Name))
								_Languages.Add (ci.Name, CultureStringArray[0].Trim());
							ci = null;
						}
					}
				}

				dir = null;
			}
		}
		//----------------------------------------------------------------------
		public string CurrentLanguage
		{
			get 
			{
				// Uses the English name of the thread's UI culture with the region removed, so
				// "French (France)" gives "French". Load compares this value with its argument.
				string temp="";
				temp = Thread.CurrentThread.CurrentUICulture.EnglishName;

				string[] CultureStringArray = temp.Split('(');
				temp = CultureStringArray[0].Trim(); 

				return temp;
			}
		}
		//----------------------------------------------------------------------
		// proofs whether this culture info is available
		protected bool IsLanguageAvailable(string strCultureInfo)
		{
			// Builds the same path as Load, with the culture part lower-cased, and reports whether
			// the file exists and an XmlReader can be created on it. The existence check trims the
			// line terminator that AppendLine added.
			bool b = false;
			if (strCultureInfo == string.Empty) return b;

            if (_strComponentName == string.Empty) return b;

			System.Text.StringBuilder sb = new StringBuilder("");
            sb.AppendLine ( String.Format("{0}{1}.{2}.xml", _LanguagesFolder, _strComponentName, strCultureInfo.ToLower()) );


            if (!File.Exists(sb.ToString().TrimEnd())) return b;

            XmlReader reader = XmlReader.Create(sb.ToString());
			reader.Close(); 

			return true;          
		}//END function

		//----------------------------------------------------------------------
		//----------------------------------------------------------------------
		public bool Load(string strLanguage)
		{
			// Takes a language display name as stored by LoadLanguages, such as "German", not a
			// culture name. An unknown name returns false before anything is read.
			bool b = false;
			bool bStatus = false;
			string strCultureInfo = "";

            XmlReader reader = null;
			if (strLanguage == string.Empty) return b;

            if (_strComponentName == string.Empty) return b;

			strCultureInfo = GetLanguageID(strLanguage);
            if (strCultureInfo == string.Empty) return b;


			// read and fill "hash tab"
				String oName;
				String oValue;

				// The previous table is cleared before the file is opened, and exceptions from
				// opening or parsing are not caught here.
				_Items.Clear();

				System.Text.StringBuilder sb = new StringBuilder("");
                sb.AppendLine(string.Format("{0}{1}.{2}.xml", _LanguagesFolder, _strComponentName, strCultureInfo.ToLower()));


                reader = XmlReader.Create(sb.ToString());

				// Every element named Entry is read, wherever it sits in the document.
				while (reader.ReadToFollowing("Entry") )
				{
					if (reader.HasAttributes)
					{
						// loop to get all attributes of the element
						oName = "";
						oValue = "";

						// Attributes are taken by position, not by name: the first is the id and
						// the second the text. Entries with fewer than two attributes, or with an
						// empty id or text, are ignored.
						if (reader.AttributeCount >= 2)
						{
							oName = reader[0] ;
							oValue = reader[1] ;
						}

						if (oName != string.Empty && oValue!=string.Empty)
						{
							// A repeated id makes Dictionary.Add throw ArgumentException.
							_Items.Add(oName, oValue);				
						}
					}
				}
			// end Read and Fill

			bStatus  = true;
			if (!bStatus) return b;

			m_ci = new System.Globalization.CultureInfo(strCultureInfo);

			if (m_ci == null) return b;

			System.Console.WriteLine("Culture at start: {0}", CurrentLanguage);

			_strCultureInfo = Thread.CurrentThread.CurrentUICulture.Name;
			// If the current UI language already matches the requested name, ignoring case, the
			// culture is left unchanged and _strCultureInfo keeps the current name. Otherwise both
			// cultures switch.
			if (CurrentLanguage.ToLower() != strLanguage.ToLower())
			{
                Thread.CurrentThread.CurrentUICulture = m_ci;
                // CurrentCulture is switched as well, so number and date formatting on this thread
                // change too, not only the UI language.
                Thread.CurrentThread.CurrentCulture = m_ci;

                _strCultureInfo = strCultureInfo;
			}

			System.Console.WriteLine("Culture now: {0}", Thread.CurrentThread.CurrentUICulture.DisplayName);

            b = true;

			if (reader!=null)
			{
				reader.Close();
				reader=null;
			}

			return b;
		}
		//----------------------------------------------------------------------
		protected bool CleanUp()
		{
			// Called from the finalizer. Afterwards GetString returns empty because m_ci is null,
			// and GetAllCountryLanguages returns null.
			bool b = false;

			if (m_ci != null)
				m_ci = null;

			_strCultureInfo = "";
			_strComponentName = "";

			if (_Items != null)
			{
				_Items.Clear();
				_Items = null;
			}

			if (_Languages != null)
			{
				_Languages.Clear();
				_Languages = null;
			}

			b = true;


			return b;
		}




		//----------------------------------------------------------------------
		public string GetString(string strID)
		{
			// Returns empty for an empty id, before a successful Load, or for an id that is not in
			// the table. Empty texts are never stored, so an empty result always means no text was
			// found.
			string strTemp = "";
			if (strID == string.Empty) return strTemp;

        
			if (m_ci ==null) return strTemp;  
     
			if (_Items.ContainsKey(strID))
                strTemp = _Items[strID];


			return strTemp;
		}
		//----------------------------------------------------------------------
		private string GetLanguageID(string strLanguage)
		{
			// Reverse lookup from display name to culture name, exact and case-sensitive. When
			// several cultures share a display name, the first in the dictionary's enumeration
			// order wins.
			string strID="";

			if (strLanguage == string.Empty ) return strID;

			if (_Languages.ContainsValue (strLanguage))
			{
				for (int item = 0; item < _Languages.Count; item++)
				{
                    if (_Languages.Values.ElementAt(item) == strLanguage)
                    {
                        strID = _Languages.Keys.ElementAt(item).ToString();
                        break;
                    }
				}
			}

			return strID;
		}
		//----------------------------------------------------------------------
		private string GetPathName(string strFullFilename)
		{
			// Returns the last backslash-separated segment. A string without backslashes comes
			// back whole.
			string[] strings = strFullFilename.Split('\\');
			int lenth = strings.Length;

			return strings[lenth-1];
		}
		//----------------------------------------------------------------------

		private string GetFileName(string strFullFilename)
		{			
			// LoadLanguages passes FileInfo.Name, which is already a bare file name, so the result
			// there equals the input.
			return System.IO.Path.GetFileName(strFullFilename);
		}


		//----------------------------------------------------------------------
		#endregion " public methods "



	}
}
