/*
 * Checks, by process name through Process.GetProcessesByName, whether the acquisition process and
 * the computation process are running, and finds the computation process id. The computation
 * process is looked up under two names: the ComputationProcV2 name first, then the
 * ComputationProcV1 name only when no process has the first name.
 */
using ELSAVIO.Common.Logging;
using System;
using System.Diagnostics;
using System.Linq;

namespace ELSAVIO.Common.Acquisition
{
	public static class AcqProcessesHelper
	{
		#region Private Fields

		/// <summary>
		/// The names carry no .exe extension, because GetProcessesByName matches the process name
		/// without it.
		/// </summary>
		private const string acquisitionProcNet = "mpAcquisitionProc";
		private const string ComputationProcV1 = "mmComputationProc";
		private const string ComputationProcV2 = "mpComputation";

		#endregion Private Fields

		#region Public Methods

		public static bool IsAcquisitionProcessAlive()
		{
			Process[] acqProc = null;
			acqProc = Process.GetProcessesByName(acquisitionProcNet);
			if (acqProc == null)
			{
				return false;
			}

			if (acqProc.Count() <= 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The V1 name is queried only after the V2 lookup finds no process, so one running V2
		/// process is enough to return true.
		/// </summary>
		public static bool IsComputationProcessAlive()
		{
			Process[] compProc = null;
			compProc = Process.GetProcessesByName(ComputationProcV2);
			if (compProc != null && compProc.Count() > 0)
			{
				return true;
			}
			else
			{
				if (compProc == null || compProc.Count() <= 0)
				{
					compProc = Process.GetProcessesByName(ComputationProcV1);
					if (compProc == null || compProc.Count() > 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		public static int ComputationProcessId()
		{
			// The result stays -1 when no process has either name. When several match, the first
			// array entry is taken, and the order of that array is not defined.
			int output = -1;
			Process[] compProcs = null;
			Process compProc = null;
			compProcs = Process.GetProcessesByName(ComputationProcV2);
			if (compProcs != null && compProcs.Count() > 0)
			{
				compProc = compProcs[0];
			}
			if (compProc == null)
			{
				compProcs = Process.GetProcessesByName(ComputationProcV1);
				if (compProcs != null && compProcs.Count() > 0)
				{
					compProc = compProcs[0];
				}
			}

			if (compProc != null)
			{
				output = compProc.Id;
			}
			return output;
		}

		#endregion Public Methods
	}
}
