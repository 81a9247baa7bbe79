/*
 * Carries a selection passed between processes: a project database path, a table, row ids, a
 * caption and a workspace id, with flags for what changed. It travels as UTF-8 JSON through
 * Serialize and Deserialize, which log JSON errors instead of throwing. A receiver holds one
 * instance and passes each incoming one to NewData, which copies it over only when it brings ids
 * not yet held, or when forced.
 */
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CALDAZA.SOLROTOR.Common.IPCM.Data
{
    [Serializable]
    public class ClientData
    {
        /// <summary>
        /// With IgnoreSerializableAttribute off, Json.NET handles this [Serializable] class by its
        /// fields, so the backing fields of the private-set properties are written and read back
        /// too.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false }
        };

        public string ProjectDatabasePath { get; private set; }
        public Table Table { get; private set; }
        public List<string> ListOfIds { get; private set; }
        public bool IsNewProjectDatabasePath { get; private set; }
        /// <summary>
        /// The only property with a public setter; the second constructor derives it as more than
        /// one id.
        /// </summary>
        public bool HasMultipleDataRows { get; set; }
        public bool IsNewData { get; private set; }
        public bool IsMaster { get; private set; }
        public string WorkspaceId { get; private set; }
        public string Caption { get; private set; }

        /// <summary>
        /// Empty receiver state: IsNewData starts true, IsMaster false and Caption null.
        /// </summary>
        public ClientData()
        {
            ProjectDatabasePath = string.Empty;
            Table = Table.None;
            ListOfIds = new List<string>();
            IsNewProjectDatabasePath = false;
            HasMultipleDataRows = false;
            IsNewData = true;
            WorkspaceId = string.Empty;
            Caption = null;
        }

        public ClientData(string aProjectDatabasePath, Table aTable, List<string> aListOfIds, bool isMaster, string aCaption, string workspaceId)
        {
            ProjectDatabasePath = aProjectDatabasePath;
            Table = aTable;
            ListOfIds = aListOfIds;
            // A freshly built instance always counts as carrying a new path and new data.
            IsNewProjectDatabasePath = true;
            // Example: two ids give true, one id gives false.
            HasMultipleDataRows = ListOfIds.Count > 1 ? true : false;
            IsNewData = true;
            IsMaster = isMaster;
            Caption = aCaption;
            WorkspaceId = workspaceId;
        }

        public static byte[] Serialize(ClientData aClientDataInstace)
        {
            // Callers get an empty array, not null, when serialization fails.
            byte[] data = new byte[0];

            try
            {
                data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(aClientDataInstace, SerializerSettings));
            }
            catch (JsonException e)
            {
                Logger.Error("Failed to serialize.", e);
            }

            return data;
        }

        public static ClientData Deserialize(byte[] aByteArray)
        {
            ClientData sd = null;
            // Only JSON errors are caught; such a failure leaves the result null, and other
            // exceptions reach the caller.
            try
            {
                sd = JsonConvert.DeserializeObject<ClientData>(Encoding.UTF8.GetString(aByteArray), SerializerSettings);
            }
            catch (JsonException e)
            {
                Logger.Error("Failed to deserialize.", e);
            }

            return sd;
        }

        /// <summary>
        /// Set new nonidentical data. By this set IsNewData = false
        /// </summary>
        /// <param name="newClientData"></param>
        /// <returns>True: data has been set - IsNewData is true; false: data has not been set - IsNewData stays false</returns>
        public bool NewData(ClientData newClientData, bool forceNewData = false)
        {
            IsNewData = false; // Note: Reset IsNewData to false before data comparison

            // Accepts when no list is held yet, when the incoming list has an id missing from the
            // current one, or when forced. Example: current {a, b} and incoming {b} brings
            // nothing, so nothing is copied; incoming {a, c} brings c and is taken. Dropping ids
            // alone never counts as new.
            if (ListOfIds == null || newClientData.ListOfIds.Except(ListOfIds).Any() || forceNewData)
            {
                // Compared before ProjectDatabasePath is overwritten, so the flag weighs the old
                // path against the new one.
                IsNewProjectDatabasePath = !string.Equals(ProjectDatabasePath, newClientData.ProjectDatabasePath);
                ProjectDatabasePath = newClientData.ProjectDatabasePath;
                Table = newClientData.Table;
                ListOfIds = newClientData.ListOfIds;
                HasMultipleDataRows = newClientData.HasMultipleDataRows;
                Caption = newClientData.Caption;
                WorkspaceId = newClientData.WorkspaceId;
                IsNewData = true; // Note: IsNewData is true only if ClientData has been set
            }

            return IsNewData;
        }
    }
}
