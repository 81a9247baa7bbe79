using ELSAVIO.Common;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Specifies the methods and properties of a set-up file in a MIDAS `Enterprise` session.
    /// </summary>
    [Guid("B2978F17-8720-4493-B4E9-528857AA45AA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSetupsManager
    {
        /// <summary>
        /// Creates a set-up database in a MIDAS 'enterprise' session
        /// </summary>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        /// <remarks>
        /// <para>
        /// "When using SN II, all measurements and computations are performed within the scope 
        /// of a ""setup"" [...] The setup object defines which signals to acquire, which 
        /// measurements to perform, which units to use, and which post processing commands to 
        /// automatically execute after each measurement is completed. This configuration is 
        /// continuously stored in a database, and as all other PrimeLab software modules 
        /// (starting with PrimeLab 3.11) are setup-driven, the operator can move the database between 
        /// different computers and continue measuring and analyzing from the latest stored configuration.” (SN II User Manual)
        /// </para>
        /// </remarks>
        bool Create();


        /// <summary>
        /// Opens a database in a MIDAS 'enterprise' session.<para>
        /// 
        /// NOTE: This function is promoted to public in the SoundAnalysis and LMSRemote libraries,  as their interactions with a database will be limited to reading the current setup.</para>.
        /// </summary>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        /// <remarks>
        /// <para>
        /// The Manager::TargetDevice, and Manager::TargetDatabase properties should be set first for this function to succeed. If a database with the specified file does not exist, it will be created, before being opened.
        /// </para>
        /// </remarks>
        bool Open();

        /// <summary>
        /// Reports whether Open has succeeded and Close has not yet been called; callers can check
        /// it before reading the current setup.
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// Closes the current database.
        /// </summary>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        /// <remarks>
        /// <para>
        /// This function detaches the channel configuration, fft processing, and signals setup, and then closes the connection to the database. Note that some applications like SysCheckPanel will not work until a new database is opened to replace this one. 
        /// </para>
        /// </remarks>
        bool Close();

        /// <summary>
        /// Returns the name of the database to which this session is connected to.
        /// </summary>
        /// <returns>
        /// <para>
        /// If the session is not connected to any database, the empty string is returned.
        /// If the session is connected to a shared memory instead of a database, the "CALDAZA<xyz>" default database name is returned.
        /// </para>
        /// </returns>
        string DatabaseFilename { get; }

        /// <summary>
        /// Cleans a database, i.e., the function Closes the current database, deletes, opens and initializes
        /// a new database connection.
        /// </summary>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        bool Clean();

        /// <summary>
        /// Reads the default setup number in the current database, and so the function 
        /// returns a failure code if the database is not set to a valid default.
        /// It returns the id of the default setup if strSetupId is set to the empty string. 
        /// </summary>
        /// <param name="strSetupId">Setup specifier
        /// (input/output). On entry, if set to the empty string, the function will return
        /// the id of the default setup in this parameter. Otherwise, it will directly try
        /// to retrieve the setup from the database.</param>
        /// <param name="strDatabaseFilename">Currently not used and should always be set to the empty string.Indicates the database which contains the
        /// setup for Cross applications database setup.</param>
        /// <returns>
        /// <para>Success: returns True, otherwise it returns False</para>
        /// </returns>
        bool GetDefaultSetup(ref string strSetupId, ref string strDatabaseFilename);


        /// <summary>
        /// Sets the 'Default' flag on a setup , i.e., it becomes the default setup for the MIDAS applications in the current database.
        /// </summary>
        /// <param name="strSetupId">The identifier of the new default Setup in the current database.</param>
        /// <param name="strDatabaseFilename">Currently not used and should always be set to the empty string. </param>
        /// <param name="bOverwrite">Flag indicating if overwrite the existing default setup in the current database is allowed.</param>
        /// <returns>
        /// <para>
        /// Success: returns True, otherwise it returns False.
        /// Possible reasons for failures are : set-up is already defined in the current database 
        /// and the overwrite flag is set to false; the new default set-up identifier is not found
        /// in the current new database; the default setup in the current database cannot be updated 
        /// because of database permission reasons.
        /// </para>
        /// </returns>
        bool SetDefaultSetup(string strSetupId, string strDatabaseFilename, bool bOverwrite);
    }
}
