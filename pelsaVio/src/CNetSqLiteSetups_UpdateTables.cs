/*
 * Creates the later setup tables that a connected setup database lacks, each through its own
 * create method, but only when the main setup table is there.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pelsaVio
{
    public partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Creates the setup tables that later versions added (see Enums.AddToOldProjectDatabase)
        /// when the connected file lacks them.
        /// </summary>
        internal void CreateMissingTables()
        {
            var creates = new Dictionary<string, Func<bool>>
            {
                { _strTachoChannelDatabaseName, CreateTachoChannelTables },
                { _strPostAutomationDatabaseName, CreatePostAutomationTables },
                { _strTriggerDatabaseName, CreateTriggerTables },
                { _strGPSSettingDatabaseName, CreateGPSSettingTables },
                { _strGPSTracksDatabaseName, CreateGPSTracksTables },
                { _strCanDeviceDatabaseName, CreateCanDeviceTables },
                { _strCanSignalDatabaseName, CreateCanSignalTables },
            };
            // Without the main setup table nothing is created, so a file that holds no setups gets
            // none of these side tables.
            if (!CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSetupDatabaseName))
                return;

            // Each table is checked on its own, so a file that lacks only some of them gets just
            // those; the create methods' bool results are not looked at.
            foreach (var create in creates.Where(x => !CNetSqLiteWrapper.IsTableExists(_Database.Session, x.Key)))
                create.Value();
        }
    }
}
