using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace velleNo
{
    /// <summary>
    /// multi-languages for online and offline
    /// </summary>
    public static class MLS
    {
    
        #region Member variables

        /// <summary>
        /// Shared by the whole process and filled once by InitText.
        /// </summary>
        static Dictionary<string, string> dicTextKey = new Dictionary<string, string>();

        #endregion

        #region Public member functions

        public static Dictionary<string, string> TextKeys { get { return dicTextKey; } }

        /// <summary>
        /// Init
        /// </summary>
        /// <returns></returns>
        public static bool InitText()
        {
            // Loads only into an empty dictionary, so a repeat call returns false even though
            // texts are present. The add-text flag sets the mode in which TT adds missing texts.
            _bAddTextMode = true;
            return (TextKeys.Count == 0 && MLDB.Init_LoadDictionary(ref dicTextKey, XMLUse.Current.Language, _bAddTextMode) > 0);
        }

        /// <summary>
        /// Get text
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string TT(string text, string strClass = "", string strContext = "")
        {
            // Before any texts are loaded, every string passes through unchanged.
            if (TextKeys.Count() <= 0)
            {
                return text;
            }

            //find the defined text
            string strText = "";
            if (TextKeys.TryGetValue(text.ToLower(), out strText))
            {
                if (string.IsNullOrEmpty(strText))
                {
                    // An empty translation, as AddAutomatically stores for non-English rows, falls
                    // back to the source text.
                    return text;
                }
                return strText;
            }
            else
            {
                if (_bAddTextMode)
                {
                    try
                    {
                        // Adding to the dictionary first means each missing text is written to the
                        // database only once per run.
                        TextKeys.Add(text.ToLower(), text);
                        MLDB.AddAutomatically(text, strClass);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, 87, "TT");
                    }
                }
            }
            return text;

        }
        #endregion

        static bool _bAddTextMode = false;

        /// <summary>
        /// translate all the control in form based on Text
        /// </summary>
        /// <param name="container"></param>
        public static void TranslateAllControls(Control container)
        {
            try
            {
                foreach (Control ctrl in container.Controls)
                {
                    // Recurses into nested containers. An exception ends the whole walk, so
                    // remaining controls stay untranslated.
                    ctrl.Text = TT(ctrl.Text);
                    if (ctrl.Controls.Count > 0)
                        TranslateAllControls(ctrl);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 110, "TranslateAllControls");
            }
        }

    }
}
