/*
 * Reads and writes interface texts in a SQLite database whose path comes from
 * RegistryItem.MultiLanguageDatabase. Init_LoadDictionary checks that the file exists, then uses
 * LoadText to fill a caller's dictionary for one language tag, and stores the resolved language id
 * in the shared static _IdLanguage. AddAutomatically later uses that id to insert texts that are
 * missing, so it should run after Init_LoadDictionary; before that, it falls back to the en-GB id.
 * GetAllLanguage lists the available languages. Each call opens its own connection from the static
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace velleNo
{
    public class MLDB
    {
        #region Private member functions

        /// <summary>
        /// Load text based on translation
        /// id 1 En-GB - key
        /// </summary>
        /// <param name="dicText"></param>
        /// <param name="strLanguage"></param>
        /// <param name="bAddTextMode"></param>
        /// <returns></returns>
        public static int Init_LoadDictionary(ref Dictionary<string, string> dicText, string strLanguage, bool bAddTextMode = false)
        {
            // Any failure, including a missing database file, is logged and turned into 0, so a
            // caller reads 0 as not loaded.
            try
            {
                if (!System.IO.File.Exists(RegistryItem.MultiLanguageDatabase))
                {
                    throw new System.IO.FileNotFoundException(RegistryItem.MultiLanguageDatabase);
                }
                // An unknown language tag makes LoadText return 0, and that 0 is stored here too,
                // so later AddAutomatically calls use id 0.
                _IdLanguage = LoadText(ref dicText, strLanguage);
                return _IdLanguage;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 29, "Init_LoadDictionary");
                return 0;
            }
        }

        /// <summary>
        /// Fills the caller's dictionary with display name to language tag, for available languages
        /// only, sorted by name. Add throws on a key that is already present; the exception is
        /// caught and logged, and the entries added before it stay.
        /// </summary>
        public static void GetAllLanguage(Dictionary<string, string> dicLanguages)
        {
            try
            {
                string strSQL = string.Format("select Language_Variant, ISO6391_Code_And_LanguageTag from caldazaLanguage where available=1 order by Language_Variant");
                using (var connection = new SQLiteConnection(_ConnectionName, true))
                {
                    connection.Open();
                    // If the connection did not open, the method returns and leaves the dictionary
                    // unchanged.
                    if (connection.State != System.Data.ConnectionState.Open)
                    {
                        return;
                    }
                    using (SQLiteCommand command = new SQLiteCommand(strSQL, connection))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            dicLanguages.Add(reader.GetString(0), reader.GetString(1));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 95, "GetAllLanguage");
            }
        }


        /// <summary>
        /// Load all text for language
        /// </summary>
        /// <param name="dicText"></param>
        /// <param name="strLanguage"></param>
        /// <param name="bLoadAll"></param>
        /// <returns></returns>
        private static int LoadText(ref Dictionary<string, string> dicText, string strLanguage, bool bLoadAll=false, bool bByText=true)
        {
            int iIdLanguage = 0;
            using (var connection = new SQLiteConnection(_ConnectionName, true))
            {
                connection.Open();
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    return iIdLanguage;
                }

                //Get IdLanguage
                using (SQLiteCommand command = new SQLiteCommand("select Id from caldazaLanguage where ISO6391_Code_And_LanguageTag=@language", connection))
                {
                    command.Parameters.AddWithValue("@language", strLanguage);
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // Only the first row is read; if the tag matches no row, HasRows is false
                        // and the id stays 0.
                        reader.Read();
                        if (reader.HasRows)
                        {
                            // SQLite integers are read as 64-bit values, then narrowed to int.
                            iIdLanguage = (int)reader.GetInt64(0);
                        }
                    }
                }

                //all text
                using (SQLiteCommand command = new SQLiteCommand(string.Format("select {0},Text from caldazaText where {1} IdLanguage='{2}'", bByText?"IdText":"IdNum", bLoadAll ? "" : "IdProduct = 3 and",iIdLanguage), connection))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    // Example: with bByText true, bLoadAll false and id 5, the query is "select
                    // IdText,Text from caldazaText where IdProduct = 3 and IdLanguage='5'".
                    while (reader.Read())
                    {
                        // Rows with an empty key are skipped.
                        string strIdText = reader.GetString(0);
                        if (!string.IsNullOrEmpty(strIdText))
                        {
                            string strText = reader.GetString(1);
                            char chrSt = '\'';
                            // '#' is turned back into an apostrophe, reversing the substitution
                            // made in AddAutomatically.
                            string strIdTextSt = strIdText.Replace('#', chrSt);
                            string strTextSt = strText.Replace('#', chrSt);
                            string strTmp;
                            // Keys are lowercased, so "Save" and "SAVE" share the key "save". The
                            // first row read for a key wins, and keys already in dicText keep
                            // their values.
                            if (!dicText.TryGetValue(strIdTextSt.ToLower(), out strTmp))
                            {
                                dicText.Add(strIdTextSt.ToLower(), strTextSt);
                            }
                        }
                    }
                }
            }
            // Returns 0 when the language tag was not found.
            return iIdLanguage;
        }

        /// <summary>
        /// Add text automatically based language
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="strClass"></param>
        /// <returns></returns>
        public static bool AddAutomatically(string strText, string strClass)
        {
            // A null or empty class is stored as "Added".
            if (string.IsNullOrEmpty(strClass))
            {
                strClass = "Added";
            }

            char chrSt = '\'';
            // Apostrophes are stored as '#', so "Don't" is saved as "Don#t"; LoadText converts it
            // back when loading.
            string strTextSt = strText.Replace(chrSt, '#');
            using (var connection = new SQLiteConnection(_ConnectionName, true))
            {
                try
                {
                    connection.Open();
                    if (connection.State != System.Data.ConnectionState.Open)
                    {
                        return false;
                    }

                    //insert text
                    using (var transaction = connection.BeginTransaction())
                    {
                        //add a record for current language, if language is not en-GB in addition to en-GB.
                        if (_IdLanguage != (int)eLanguage.enGB)
                        {
                            // For any language other than en-GB, a row with empty Text is added.
                            // LoadText then loads it as an empty value, and MLS.TT returns the
                            // original text for it.
                            using (SQLiteCommand command = new SQLiteCommand(string.Format("insert into caldazaText (IdProduct,IdLanguage,IdText,Text,Class ) values (3,{0},@idText,'',@class)", _IdLanguage), connection))
                            {
                                command.Parameters.AddWithValue("@idText", strTextSt);
                                command.Parameters.AddWithValue("@class", strClass);
                                command.ExecuteNonQuery();
                            }
                        }

                        //add a record for en-GB, IdText==Text
                        using (SQLiteCommand command = new SQLiteCommand(string.Format("insert into caldazaText (IdProduct,IdLanguage,IdText,Text,Class ) values (3,{0},@idText,@text,@class)", (int)eLanguage.enGB), connection))
                        {
                            // The en-GB row uses the same text as both key and translation.
                            command.Parameters.AddWithValue("@idText", strTextSt);
                            command.Parameters.AddWithValue("@text", strTextSt);
                            command.Parameters.AddWithValue("@class", strClass);
                            command.ExecuteNonQuery();
                        }
                        // The commit comes only after both inserts. If either insert throws, the
                        // transaction is disposed without a commit, so neither row is kept.
                        transaction.Commit();
                    }

                }
                catch (Exception ex)
                {
                    Logger.Error(ex, 215, "AddAutomatically");
                }
            }
            return true;
        }

        #endregion

        #region Member variables

        /// <summary>
        /// Built once, when the class is first used, so the database path is read from RegistryItem
        /// only at that moment.
        /// </summary>
        private static string _ConnectionName = string.Format("Data Source={0};Version=3; Page Size=4096; Cache Size=10000;", RegistryItem.MultiLanguageDatabase);

        private enum eLanguage : int
        {
            /// <summary>
            /// en-GB is language id 1, the id used for the key rows.
            /// </summary>
            enGB =1
        }

        #endregion

        /// <summary>
        /// Holds en-GB until Init_LoadDictionary replaces it with the loaded language's id.
        /// </summary>
        private static int _IdLanguage = (int)eLanguage.enGB;
    }
}
