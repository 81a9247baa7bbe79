using System;
using System.Collections.Generic;
using System.Globalization;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
    public static class CNetDateTime
    {
        /// <summary>
        /// The fallback result is DateTime.Now, so an empty or unparsable string gives the current
        /// time rather than an error. The exact format is tried first. After that, free parsing is
        /// tried with the current culture and then the invariant culture.
        /// </summary>
        public static System.DateTime 
        ConvertIsoStringToDateTime(
            String  strDateTime)
        {
            DateTime dt = System.DateTime.Now;

            try
            {
                //0) check if string is valid or array has correct entries count
                if (String.IsNullOrEmpty(strDateTime))
                {
                    Logger.Error(String.Format("DateTimeString is null or empty"));
                    return dt;
                }

                CultureInfo  ciCulture = CultureInfo.CurrentCulture;
                // For example, "2020-03-05 14:07:09" parses exactly. "05.03.2020" reaches the
                // fallback parsers.
                if (DateTime.TryParseExact( strDateTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }
                else
                {
                    Logger.Error(String.Format("TryParseExact for iso format failed: {0} , {1}", strDateTime, ciCulture));

                    List<CultureInfo>  lstCulturesToTry = new List<CultureInfo>();
                    lstCulturesToTry.Add(CultureInfo.CurrentCulture);
                    lstCulturesToTry.Add(CultureInfo.InvariantCulture);

                    foreach (CultureInfo  cultureInfo in lstCulturesToTry)
                    {
                        if (DateTime.TryParse(strDateTime, cultureInfo, DateTimeStyles.None, out dt))
                        {
                            return dt;
                        }
                    }
                    Logger.Error(String.Format("DateTimeString could not be parsed. {0}, {1}", strDateTime, ciCulture));
                    dt = System.DateTime.Now;
                    return dt;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return dt;
        }

        /// <summary>
        /// Uses the invariant culture, so the calendar and separators are the same in every
        /// culture.
        /// </summary>
        public static System.String
        ConvertDateTimeToIsoString(
            DateTime    dt)
        {
            return String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", dt);
        }

    
    }
}
