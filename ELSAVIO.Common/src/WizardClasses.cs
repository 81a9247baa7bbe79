using System;
using System.Collections.Generic;


namespace ELSAVIO.Common
{

    /// <summary>
    /// Loader
    /// </summary>
    public class Loader
    {
        /// <summary>
        /// Gets or sets the Export property
        /// </summary>
        public bool Export { get; set; }
        /// <summary>
        /// Gets or sets the Import property
        /// </summary>
        public bool Import { get; set; }
        /// <summary>
        /// Gets or sets the Open property
        /// </summary>
        public bool Open { get; set; }
        /// <summary>
        /// Gets or sets the SaveAs property
        /// </summary>
        public bool SaveAs { get; set; }

        /// <summary>
        /// Gets or sets the Filter property
        /// </summary>
        public string Filter { get; set; }
        /// <summary>
        /// Gets or sets the Loader ID property
        /// </summary>
        public string LoaderId { get; set; }
        /// <summary>
        /// Gets or sets the Name property
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Caption property
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Loader()
        {
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="export">The export property</param>
        /// <param name="import">The import property</param>
        /// <param name="open">The open property</param>
        /// <param name="saveAs">The save as property</param>
        /// <param name="filter">The filter property</param>
        /// <param name="loaderId">The loader id</param>
        /// <param name="name">The loader name</param>
        public Loader(bool export, bool import, bool open, bool saveAs, string filter, string loaderId, string name)
        {
            Export = export;
            Import = import;
            Filter = filter;
            LoaderId = loaderId;
            Name = name;
            Open = open;
            SaveAs = saveAs;
            // Built once here, so changing Name or Filter later leaves Caption stale, and the
            // parameterless constructor leaves it null.
            Caption = Name + " (" + Filter + ")|" + Filter;
        }
    }



    /// <summary>
    /// Class FilterFunctions
    /// </summary>
    public class FilterFunctions
    {
        /// <summary>
        /// Creates the filter string for the save as dialog
        /// </summary>
        /// <param name="filterLoadersAll">A list of loaders</param>
        /// <param name="filterType">The type of the filter</param>
        /// <returns>String, the filter string</returns>
        public static String CreateFilterString(Common.FilterType filterType, ref List<Loader> filterLoadersAll)
        {
            String FilterString = String.Empty;

            // Only logs; the loop then runs zero times and an empty string is returned for types
            // other than Import.
            if (filterLoadersAll.Count == 0)
                Logging.Logger.Error("filterLoadersAll empty");
            
            foreach (Loader filterLoader in filterLoadersAll)
            {
                bool filterIsEqual =
                    (filterType == FilterType.Import && filterLoader.Import) ||
                    (filterType == FilterType.ImportUnLicensed && filterLoader.Import) ||
                    (filterType == FilterType.Open && filterLoader.Open) ||
                    (filterType == FilterType.SaveAs && filterLoader.SaveAs) ||
                    (filterType == FilterType.Export && filterLoader.Export);

                if (filterIsEqual)
                {
                    if (!String.IsNullOrEmpty(FilterString))
                        FilterString += "|";

                    FilterString += filterLoader.Caption;
                }
            }

            // Appends "All Files" after the loader entries, so it is the last choice in the
            // dialog.
            if (filterType == FilterType.Import)
            {
                if (!string.IsNullOrEmpty(FilterString))
                    FilterString += "|";

                FilterString += "All Files (*.*)|*.*";
            }

            return FilterString;
        }

    }
}
