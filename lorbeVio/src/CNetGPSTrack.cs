/*
 * Wraps one GPS track row as a COM-visible business object. The row constructor reads the
 * identifier and the workspace identifier at once. The track itself is read from the row's byte
 * column and turned into XML text only when Track is first requested, and is then cached in the
 * track field.
 */
using System;
using System.Data;
using ELSAVIO.Common;
using System.Xml.Serialization;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Database;
using System.Runtime.InteropServices;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("8bb97b44-7478-4b08-ab69-9016c522a064")]
    [ComVisible(true)]
    public class CNetGPSTrack : CNetBusinessObjectBase, zalteNia.INetGPSTrack
    {

        #region Privte Attributes
        string workspaceId;
        string track = string.Empty;
        /// <summary>
        /// Source row for the lazy Track read. It stays null with the parameterless constructor, so
        /// Track then logs the failure and returns an empty string.
        /// </summary>
        private DataRow _dr = null;
       
        #endregion

        #region Public Methods

        public CNetGPSTrack()
        {

        }

        public CNetGPSTrack(DataRow dr)
        {
            try
            {
                _dr = dr;
                //Laden der Daten aus der Datenbank
                InitDataRow();
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so callers get a partly filled object
                // instead of an error.
                Logger.Error(ex, 38, ".ctor");
            }
        }
        /// <summary>
        /// Columns are looked up by the name of the column enum member. Failures are logged and not
        /// rethrown, so a bad row leaves Id or workspaceId unset.
        /// </summary>
        private void InitDataRow()
        {
            try
            {
                Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, GPSTracksColumns._Id.ToString()));
                Id = Id;
                workspaceId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, GPSTracksColumns._WorkspaceId.ToString()));
                
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 52, "InitDataRow");
            }
        }
        #endregion

        #region Public Properties

        public string WorkspaceId
        {
            get { return workspaceId; }
            set { workspaceId = value; }
        }

        public string Track
        {
            get
            {
                try
                {
                    // The cache test is by emptiness, so a track that deserializes to an empty
                    // string is read from the row again on every access.
                    if (string.IsNullOrEmpty(track))
                    {
                        byte[] byteSettings = (byte[])_dr["_Track"];
                        track = DBH.DeserializeBytesToXml(byteSettings);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, 84, "Track");
                }

               return track; }
            
        }

        #endregion

    }
}
