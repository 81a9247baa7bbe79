/*
 * Builds a COM-visible recorder channel from a database row. The DataRow constructor keeps the row
 * and reads the id, recorder id, name, loader class id and channel file id, which the properties
 * then expose. Column names come from RecorderChannelsColumns values turned into strings. Fields
 * are read in a fixed order, and a failing lookup is logged without being thrown, so values read
 * before it are kept.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("d1a2775b-5cfe-4549-8bea-28bd7a1f98ad")]
    [ComVisible(true)]
    public class CNetRecorderChannel : CNetBusinessObjectBase, zalteNia.INetRecorderChannel
    {

        #region Privte Attributes
        private string recorderId;
        private string name;
        private string clsidLoader;
        private string channelFileID;
        private DataRow _dr = null;

        #endregion

        #region Public Methods

        /// <summary>
        /// Leaves the row and every field null. After that, values can only come from the
        /// RecorderId setter or the protected setters in derived classes.
        /// </summary>
        public CNetRecorderChannel()
        {

        }

        /// <summary>
        /// Construction errors are only logged. Callers get an object whose unread fields stay
        /// null.
        /// </summary>
        public CNetRecorderChannel(DataRow dr)
        {
            try
            {
                _dr = dr;
                //Laden der Daten aus der Datenbank
                InitDataRow();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 39, ".ctor");
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The only property with a public setter, so outside code can reassign the recorder id
        /// after loading.
        /// </summary>
        public string RecorderId
        {
            get { return recorderId; }
            set { recorderId = value; }
        }

        public string Name
        {
            get { return name; }
            protected set { name = value;}
        }

        public string ClsidLoader
        {
            get { return clsidLoader; }
            protected set { clsidLoader = value; }
        }

        public string ChannelFileID
        {
            get { return channelFileID; }
            protected set { channelFileID = value; }
        }


        #endregion

        #region Private Methods

        private void InitDataRow()
        {
            try
            {
                // If the wrapper returns null, Convert.ToString gives an empty string, so a loaded
                // field is empty rather than null.
                Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, RecorderChannelsColumns._Id.ToString()));
                Id = Id;
                RecorderId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, RecorderChannelsColumns._RecorderId.ToString()));
                Name = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, RecorderChannelsColumns._Name.ToString()));
                // Writes the backing fields directly, so these values bypass any override of the
                // protected setters.
                clsidLoader = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, RecorderChannelsColumns._ClsidLoader.ToString()));
                channelFileID = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, RecorderChannelsColumns._ChannelFileID.ToString()));

            }
            catch (Exception ex)
            {
                Logger.Error(ex, 109, "InitDataRow");
            }
        }

        #endregion
    }
}
