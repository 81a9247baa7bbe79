using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.IO;
using zalteNia;
using System.Linq.Expressions;
using lorbeVio.Extensions;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    /// <summary>
    /// This class defines a collection of SAFER Test Setups.
    /// </summary>
    [Guid("18072857-49C8-43fd-B2AA-CECF182E9C82")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CNetSetups : INetSetups
    {
        #region Fields

        /// <summary>
        /// Wrapped rather than inherited; every list operation forwards here, and Add also keeps
        /// the default-setup rule.
        /// </summary>
        private readonly CNetBusinessObjectCollection<INetSetup> _Collection;

        #endregion Fields

        #region Constructors

        public CNetSetups(CNetProject Parent)
        {
            _Collection = new CNetBusinessObjectCollection<INetSetup>(Parent, true);
        }

        public CNetSetups(bool bIsReadOnly, CNetProject Parent)
        {
            _Collection = new CNetBusinessObjectCollection<INetSetup>(bIsReadOnly, Parent, true);
        }
        #endregion Constructors

        #region Class Methods
        /// <summary>
        /// Returns a collection with no parent, even when the query fails or finds nothing; errors
        /// are logged, not thrown.
        /// </summary>
        public static INetSetups Query(string ProjectFilename, Expression<Func<INetSetup, bool>> predicate)
        {
            //Create a wrapper collection.  This will be our return value property.
            INetSetups iSetups = new CNetSetups(null);
            object oMissing = Type.Missing;

            try
            {
                // Get datatable from database
                DataTable datatable = null;
                // Connection is built from the project file name, so each call opens that
                // project's own database.
                var providerConnectionString = DatabaseWrapper.CreateSqliteConnectionString(ProjectFilename, true);

                // Convert predicate to a sql string
                string sSqlWherePredicate = predicate.ToSqlString();
                string sqlQuery = string.Empty;

                // Feed the sql string to the query statement and get the datatable
                sqlQuery = $"SELECT * FROM {Table.Setups.ToString()} WHERE {sSqlWherePredicate}";
                datatable = DatabaseWrapper.GetDataTable(sqlQuery, providerConnectionString);

                // Validate our resultset
                if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                {
                    // Empty result is a normal outcome: the empty collection goes back, not null.
                    Logger.Info($"Setups table in working db ({ProjectFilename}) is empty.");
                    return iSetups;
                }

                // Convert our datatable to our business objects object
                foreach (DataRow dr in datatable.Rows)
                {
                    INetSetup result = new CNetSetup(dr);
                    if (result != null)
                    {
                        object obj = Type.Missing;
                        object setupObject = result;
                        // Going through Add means names are made unique and the default rule is
                        // applied to query results too.
                        iSetups.Add(ref setupObject, ref obj, ref obj, ref obj);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }

            return iSetups;
        }
        #region ICollection Methods

        /// <summary>
        /// Order matters: the name is fixed against the current items before insertion, so the new
        /// setup is not compared with itself.
        /// </summary>
        [DispId(1)]
        public void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            //resolve any issue the name may possibly have that doesn't follow the naming conventions
            var setupToAdd = (CNetSetup)BusinessObject;
            setupToAdd.ResolveUniqueNameIssue(_Collection.ToList());

            _Collection.Add(ref BusinessObject);

            //An existing setup is default, so remains the same
            //Otherwise, set the first item as default
            CorrectIfDefaultObjectExist();
        }

        [DispId(2)]
        public int Count()
        {
            return _Collection.Count();
        }

        [DispId(-4)]
        public IEnumerator GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        [DispId(0)]
        public INetSetup this[object Index]
        {
            get
            {
                CNetSetup retval = null;
                object oKey = Index;
                retval = _Collection.Item(ref oKey) as CNetSetup;
                return retval;
            }
        }
        #endregion ICollection Methods

        public void Clear()
        {
            _Collection.Clear();
        }

        public Boolean Load(String strFilename)
        {
            Boolean bRetval = false;

            if (String.IsNullOrEmpty(strFilename))
                return bRetval;
            if (!File.Exists(strFilename))
                return bRetval;

            // Throws if the file is not well-formed XML; only empty names and missing files return
            // false quietly.
            XDocument reader = XDocument.Load(strFilename);
            if (reader == null)
                return bRetval;

            // The existing contents are dropped before any entry is read, so a partly read index
            // leaves a partial collection.
            Clear();

            // Query the document
            var resultGroup =
                from iSetups in reader.Descendants("Setup")
                select iSetups;

            if (resultGroup == null)
                return bRetval;

            String strSetupFileName = "";
            bRetval = true;
            // Each Setup element must have a File child; reading stops at the first setup file
            // that fails to load, keeping those added so far, and the result is then false.
            foreach (var SetupElement in resultGroup)
            {
                strSetupFileName = SetupElement.Element("File").Value;
                CNetSetup Setup = new CNetSetup();
                if (Setup == null)
                    break;
                if (!Setup.Load(strSetupFileName, false))
                {
                    bRetval = false;
                    break;
                }
                object obj = Setup;
                object oMissing = Type.Missing;
                Add(ref obj, ref oMissing, ref oMissing, ref oMissing);
                // Parent is set after Add, so naming and default checks during Add run before the
                // setup knows its project.
                Setup.Parent = (CNetProject)_Collection.Parent;
            }
            return bRetval;
        }

        //Returns True if save was OK. False if there was an error
        public Boolean Save(String strFilename, Boolean VirtualChannelsSystem)
        {
            Boolean bOK = false;

            // List to hold dummy files which we
            // will rename after we successfully save

            // Use List instead of HashSet for .net3_5 support
            var dummyFiles = new List<string>(); 

            if (String.IsNullOrEmpty(strFilename))
                return bOK;

            // From here on, any failure flips this to false and triggers removal of everything
            // written.
            bOK = true;

            StreamWriter writer = null;
            FileStream fileStream = null;

            String Text = "";

            // The collection file contains an index of all saved setup files
            String dummySetupFilename = "";
            try
            {
                // File.Create truncates an existing index, so a failed save also loses the
                // previous file.
                using (fileStream = File.Create(strFilename))
                {
                    using (writer = new StreamWriter(fileStream))
                    {
                        Text = "<?xml version=\"1.0\"?>";
                        writer.WriteLine(Text + "\n");

                        Text = "<CollectionSetup>\n";
                        writer.WriteLine(Text + "\n");

                        foreach (CNetSetup Setup in _Collection)
                        {
                            // Generate a dummy filename
                            dummySetupFilename = FileAssociation.GenerateDummyFilename(".dat");

                            // Save to the dummy file
                            if (!Setup.Save(dummySetupFilename, VirtualChannelsSystem))
                                bOK = false;

                            // If save was okay, append the dummy filename to the list
                            if (bOK)
                            {
                                Text = "<Setup>\n";
                                writer.WriteLine(Text);

                                Text = String.Format("<Version>{0}</Version>\n", Setup.StorageVersion);
                                writer.WriteLine(Text);

                                Text = String.Format("<File>{0}</File>\n", dummySetupFilename);
                                writer.WriteLine(Text);

                                Text = "</Setup>\n";
                                writer.WriteLine(Text);

                                dummyFiles.Add(dummySetupFilename); 
                            }
                        }
                        Text = "</CollectionSetup>\n";
                        writer.WriteLine(Text + "\n");
                    }
                }
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
                bOK = false;
            }

            // On failure the index and every tracked dummy file are deleted, so no half-written
            // index remains.
            if (!bOK)
            {
                if (!String.IsNullOrEmpty(strFilename))
                {
                    if (File.Exists(strFilename))
                        File.Delete(strFilename);
                }

                foreach (var file in dummyFiles)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                }
            }
            return bOK;
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Keeps the rule that a non-empty collection has at least one default setup; the return
        /// value is not used by Add.
        /// </summary>
        private bool CorrectIfDefaultObjectExist()
        {
            bool defaultSetupExist = false;
            // Empty collection: nothing to mark, returns false.
            if (!(_Collection.Count() > 0))
                return defaultSetupExist;

            // Used a predicate. Since it is easier to deal with a List rather than an ICollection
            var predicate = new Func<INetSetup, bool>(setup => setup != null);
            // Null entries are skipped when searching for an existing default.
            var setups = this._Collection.ToList().Where(predicate);
            
            foreach (var setup in setups)
            {
                if (setup.Default)
                {
                    defaultSetupExist = true;
                    break;
                }
            }

            // No default setup found, reassign the first setup as default
            if (!defaultSetupExist)
            {
                // Only the first item is promoted; existing defaults are never cleared, so several
                // defaults can remain.
                var defaultSetup = _Collection[0];
                defaultSetup.Default = true;
                defaultSetupExist = true;
            }

            return defaultSetupExist;
        }
        #endregion Private Methods
    }
}
