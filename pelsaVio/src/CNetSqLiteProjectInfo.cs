/*
 * Holds what is known about one project database file listed in the reference database: its
 * project Id, its file path, the alias it is attached under, and whether that attachment has been
 * made. CNetSqLiteReferences fills and caches these objects.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Data.Linq.Mapping;

namespace pelsaVio
{
    /// <summary>
    /// Net Assembly used to access and manage SqLite based projects
    /// </summary>

    [ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("C4A044D6-6E50-4035-AAA0-E5553A2E8671")]
	[ComVisible(true)]
    public class CNetSqLiteProjectInfo
    {
        /// <summary>
        /// Set once the file has been attached under DatabaseName; the reference cache counts as
        /// valid only while every entry has it.
        /// </summary>
        bool _bActivated = false;
        string _strFilename = String.Empty;
        string _strDatabaseName = String.Empty;
        string _strId = String.Empty;

        public CNetSqLiteProjectInfo()
        {

        }

        public bool Activated
        {
            get { return _bActivated; }
            set { _bActivated = value; }
        }

        public string Filename
        {
            get { return _strFilename; }
            set { _strFilename = value; }
        }

        public string DatabaseName
        {
            get { return _strDatabaseName; }
            set { _strDatabaseName = value; }
        }

        public string Id
        {
            get { return _strId; }
            set { _strId = value; }
        }

    }


}
