using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
	/// <summary>
	/// Decides whether a file is a .bas user program or a .dll add-in. Any exception is logged and
	/// swallowed, so callers see only the bool result and the type string.
	/// </summary>
	public class PostAutomation
	{
		/// <summary>
		/// Returns true only for a .bas file, or a .dll holding a subclass of addinType. Otherwise
		/// automationType stays "Unknown", including after an error.
		/// </summary>
		public static bool GetType(string filename, Type addinType, out string automationType)
		{
			bool bReturn = false;
			automationType = TypeStrings[AutomationType.UNKNOWN];
			try
			{				
				string locFilename = "";
				if (!string.IsNullOrEmpty(filename))
				{
					locFilename = filename.Trim();
				}
				// if there is no filename, then it is easy
				if (string.IsNullOrEmpty(locFilename))
				{
					return bReturn;
				}
				// if there is no addinType expected, then it is easy
				if (addinType == null)
				{
					return bReturn;
				}
				// check the extension .bas or .dll
				string ext = Path.GetExtension(filename);
				if (string.IsNullOrEmpty(ext))
				{
					return bReturn;
				}
				// if ext is .bas then UserProgram
				if (ext.ToLower() == ".bas")
				{
					automationType = TypeStrings[AutomationType.USER_PROGRAM];
					bReturn = true;
				}
				// if ext is .dll, then check if it holds a subclass of the expected addin type
				else if (ext.ToLower() == ".dll")
				{
					List<Type> checkType = new List<Type>();
					checkType.Add(addinType);
					// One subclass found is enough; only the first result is looked at.
					List<Type> theTypes = CNetClassMethods.GetSubclassesOfAssembly(locFilename, checkType);
					if (theTypes != null)
					{
						if (theTypes.Count > 0)
						{
							if (!string.IsNullOrEmpty(theTypes[0].ToString()))
							{
								automationType = TypeStrings[AutomationType.ADDIN];
								bReturn = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, 0x46, "GetType");
			}
			return bReturn;
		}
		public static void AcquisitionStoppedByUser()
		{
			EventWaitHandle ewh;
			// Only signals an event that something else already created. If no event has this
			// name, the call does nothing and raises no error.
			if (EventWaitHandle.TryOpenExisting("d394b2be-c35f-4002-a35b-aed124bda07d", out ewh) && ewh != null)
			{
				ewh.Set();
				ewh.Close();
				ewh.Dispose();
			}
		}
		public static readonly Dictionary<AutomationType, string> TypeStrings = new Dictionary<AutomationType, string>
		{
			{
				AutomationType.UNKNOWN,
				"Unknown"
			},
			{
				AutomationType.USER_PROGRAM,
				"User Program"
			},
			{
				AutomationType.ADDIN,
				"Addin"
			}
		};
		public enum AutomationType
		{
			UNKNOWN,
			USER_PROGRAM,
			ADDIN
		}
	}
}
