using System;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Class for creating or opening mutex
    /// </summary>
    public static class MutexCreateOrOpen
    {
        /// <summary>
        /// List of possible mutex
        /// </summary>
        public enum MutualExclusion 
        {
            None = 0,
            ReferenceDatabase = 1,
            UnitTableEditor = 2,
            ModesViewer = 3,
            MeasurementsEditor = 4
        }

        const string MutexNamePart1 = @"Global\mpaMutex";
        private static string aUser = System.Environment.UserDomainName + "\\" + System.Environment.UserName;

        /// <summary>
        /// Shared static state: each Get call overwrites mutexName and mutex, so Get serializes
        /// its calls with syncRoot.
        /// </summary>
        private static string mutexName;
        private static Mutex mutex;
        private static readonly object syncRoot = new object();

        /// <summary>
        /// Returns a mutex
        /// </summary>
        /// <param name="mutualExclusion">The kind of the mutex</param>
        /// <param name="initiallyOwn">Flag, which indicates if it should be created or opened</param>
        /// <returns>The mutex</returns>
        public static Mutex Get(MutualExclusion mutualExclusion, bool initiallyOwn = false)
        {
            lock (syncRoot)
            {
                // For None or an undefined value nothing is opened and null is returned.
                mutex = null;
                if (Enum.IsDefined(typeof(MutualExclusion), mutualExclusion) &&
                    mutualExclusion != MutualExclusion.None)
                {
                    mutexName = MutexName(mutualExclusion);

                    if (initiallyOwn)
                    {
                        Create();
                    }
                    else
                    {
                        Open();
                    }
                }
                return mutex;
            }
        }

        /// <summary>
        /// Generates the name of the mutex, each program has a specific mutexname as well as a part
        /// which indicated that it is a MPA mutex and a part which allows it to access these mutex from
        /// another user sessions.
        /// </summary>
        /// <param name="mutexName">The specific mutex name of the program</param>
        /// <returns>The generated mutex name as string</returns>
        private static String MutexName(MutualExclusion mutexName)
        {

            // The "Global\" prefix puts the name in the global namespace so sessions of other
            // users see the same mutex, e.g. "Global\mpaMutexModesViewer".
            return MutexNamePart1 + mutexName.ToString();
        }

        private static void Create()
        {
            MutexSecurity mutexSecurity = new MutexSecurity();
            // Denies this user Modify and Synchronize, so other processes of the same user cannot
            // open it for waiting; ChangeAccessControl later swaps this rule for an Allow.
            mutexSecurity.AddAccessRule(new MutexAccessRule(aUser, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Deny));
            mutexSecurity.AddAccessRule(new MutexAccessRule(aUser, MutexRights.ReadPermissions | MutexRights.ChangePermissions, AccessControlType.Allow));

            try
            {
                bool createdNew;
                // Requests initial ownership; when the mutex already exists createdNew is
                // false, the caller does not own it and null is returned.
                mutex = new Mutex(true, mutexName, out createdNew, mutexSecurity);
                if (!createdNew)
                {
                    mutex.Dispose();
                    mutex = null;
                }
            }
            catch (Exception e)
            {
                // On failure the field stays null, which Get then returns.
                Logger.Error(e, 75, "Create");
            }
        }

        private static void Open()
        {
            try
            {
                mutex = Mutex.OpenExisting(mutexName);
            }
            //case mutex does not exist
            catch (WaitHandleCannotBeOpenedException )
            {
                // When the mutex does not exist it is created and owned, even though the caller
                // asked only to open it.
                Create();
            }
            catch (UnauthorizedAccessException e)
            {
                // Fehler zB.: "Attempted to access unauthorized location."
                Logger.Warn(string.Format("Mutex {0}: Unauthorized access: {1}. Try to recover.", mutexName, e.Message));
                // Throws if ChangeAccessControl cannot open the mutex with permission rights; the
                // recursive Open repeats while access stays denied.
                ChangeAccessControl();
                Open();
            }
        }

        /// <summary>
        /// This method tries to recover the access control rights to open a "locked" mutex
        /// if a previous user sessions hasn't closed it correctly.
        /// </summary>
        private static void ChangeAccessControl()
        {
            // try to recover
            mutex = Mutex.OpenExisting(mutexName, MutexRights.ReadPermissions | MutexRights.ChangePermissions);
            // Opened with only ReadPermissions and ChangePermissions, which the Allow rule from
            // Create still grants.
            MutexSecurity mutexSecurity = mutex.GetAccessControl();

            // Entfernt die Zugriffsregel, die das Erstellen und die Verwendung des Mutex verweigert.
            MutexAccessRule removeRule = new MutexAccessRule(aUser, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Deny);
            // The rule must match the Deny rule added in Create exactly in user, rights and type,
            // or nothing is removed.
            mutexSecurity.RemoveAccessRule(removeRule);

            // Fügt eine Zugriffsregel hinzu, die das Erstellen und die Verwendung des Mutex erlaubt.
            MutexAccessRule allowRule =
                new MutexAccessRule(aUser, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow);
            mutexSecurity.AddAccessRule(allowRule);

            mutex.SetAccessControl(mutexSecurity);
        }
    }

}
