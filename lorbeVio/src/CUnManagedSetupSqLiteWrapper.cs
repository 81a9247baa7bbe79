/*
 * Exposes a COM-visible wrapper around a late-bound COM component named by a fixed ProgID,
 * forwarding each call to one lazily created instance. SetupSqLite creates that instance on first
 * use, and Release or the finalizer hands it back and clears both caches, so the next access
 * builds a new one. UpdateFromSharedMemory runs the whole sequence on that instance: validate
 * inputs, Open, check IsOpen, BeginTransaction, update, Commit, then in finally roll back on
 * failure and Close. Open, ExportToSharedMemory and CloseSetupSharedMemory log exceptions and
 * return false or an empty string, while the other forwarders let exceptions from the COM call
 * propagate.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using zalteNia;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("DE87DE24-3D4F-49e7-AA32-7DE5DB1E5278")]
    [ComVisible(true)]
    public class CUnManagedSetupSqLiteWrapper : IUnManagedSetupSqLiteWrapper
    {
        /// <summary>
        /// Held as dynamic, so member names and argument types are resolved at runtime against the
        /// COM object, and a mismatch only fails when that call runs.
        /// </summary>
        private dynamic setupSqLite;
        private const string _CompId = "UnManagedSetupSqLite.Layer";
        /// <summary>
        /// Cached separately from setupSqLite and used only by InvokeMember.
        /// </summary>
        private System.Type sqLiteType;

        /// <summary>
        /// Runs Release, so the COM instance is handed back even when a caller never calls Release.
        /// </summary>
        ~CUnManagedSetupSqLiteWrapper()
        {
             Release();
        }

        public dynamic SetupSqLite
        {
            get
            {
                // The instance is created only while the field is null, and the out code iRet is
                // never inspected.
                if (setupSqLite == null)
                {
                    int iRet;
                    setupSqLite = ELSAVIO.Common.CNetComFunctions.CreateX86ComLibrary(_CompId, out iRet);
                }

                return setupSqLite;
            }
        }

        public System.Type SqLiteType
        {
            get
            {
                if (sqLiteType == null)
                {
                    // CreateObject makes a second instance only to read its type, and that
                    // instance is not stored. With ?., a null result leaves sqLiteType null, so
                    // the check below throws.
                    sqLiteType = Microsoft.VisualBasic.Interaction.CreateObject(_CompId)?.GetType();
                }

                if (sqLiteType == null)
                    throw new InvalidComObjectException("UnManagedSetupSqLite.Layer: type can not be validated");

                return sqLiteType;
            }
        }

        public bool Release()
        {
            if (setupSqLite != null)
            {
                ELSAVIO.Common.CNetComFunctions.ReleaseX86ComLibrary(setupSqLite);
            }
            // Reset properties
            setupSqLite = null;
            // Clearing both fields makes the next SetupSqLite or SqLiteType access create fresh
            // objects. Release returns true on every path.
            sqLiteType = null;
            return true;
        }

        public bool IsOpen
        {
            get
            {
                // Reading IsOpen creates the COM instance if none exists yet.
                return SetupSqLite.IsOpen;
            }
        }

        public bool Open(string databaseFilename)
        {
            try
            {
                ELSAVIO.Common.Logging.Logger.Info(databaseFilename);
            
                LibWorkspace.CBstrWrapper sFilename = new LibWorkspace.CBstrWrapper();
            
                sFilename.Value = databaseFilename;
            

                return SetupSqLite.Open(sFilename);

            }
            catch (Exception exc)
            {
                ELSAVIO.Common.Logging.Logger.Error(exc, 82, "Open");

                return false;
            }
        }
        public bool BeginTransaction()
        {
            ELSAVIO.Common.Logging.Logger.Info(string.Empty);

            // This has no try/catch, so inside UpdateFromSharedMemory an exception here lands in
            // that method's catch.
            return SetupSqLite.BeginTransaction();

        }
        public string ExportToSharedMemory(string databaseFilename, string setupId)
        {
	        try
	        { 
		        ELSAVIO.Common.Logging.Logger.Info(string.Format("Setup with Id {0}", setupId));
                LibWorkspace.CBstrWrapper sFilename = new LibWorkspace.CBstrWrapper();

                sFilename.Value = databaseFilename;



                // Only the filename is wrapped in CBstrWrapper, and setupId goes through as a
                // plain string.
                return SetupSqLite.ExportToSharedMemory(sFilename, setupId);

	        }
	        catch (Exception exc)
	        {
		         ELSAVIO.Common.Logging.Logger.Error(exc, 104, "ExportToSharedMemory");

		         return string.Empty;
	        }
        }
        public bool UpdateFromSharedMemory(string strProjectDatabase, string sharedMemoryName, string projectId, string setupId)
        {
	        ELSAVIO.Common.Logging.Logger.Info("Enter");

	        // success is the flag that finally reads to decide whether to roll back.
	        bool success = false;
	        try
	        {
		        // finally still runs after these early returns. Because success is false there, an
		        // instance left open by an earlier call would be rolled back and closed.
		        if (string.IsNullOrEmpty(strProjectDatabase)) { 
			        ELSAVIO.Common.Logging.Logger.Error("ProjectDatabase is empty");
			        return false;
		        }
		        if (string.IsNullOrEmpty(sharedMemoryName)) { 
			        ELSAVIO.Common.Logging.Logger.Error("SharedMemoryWriterName is empty");
			        return false;
		        }
		        if (string.IsNullOrEmpty(projectId)) { 
			        ELSAVIO.Common.Logging.Logger.Error("ProjectId is empty");
			        return false;
		        }
		        if (string.IsNullOrEmpty(setupId)) { 
			        ELSAVIO.Common.Logging.Logger.Error("SetupId is invalid");
			        return false;
		        }

		        // Connect to database
		        success = Open(strProjectDatabase);
		        if (!success) { 
			        ELSAVIO.Common.Logging.Logger.Error("Open failed");
			        return false;
		        }

		        // Open's return value and IsOpen are checked separately. If IsOpen is false here,
		        // finally skips both Rollback and Close.
		        if (!IsOpen) { 
			        ELSAVIO.Common.Logging.Logger.Error("Database is not open");
			        return false;
		        }

		        // Begin transaction
		        success = BeginTransaction();
		        // If BeginTransaction fails, finally still calls Rollback and Close on the open
		        // database.
		        if (!success) { 
			        ELSAVIO.Common.Logging.Logger.Error("BeginTransaction failed");
			        return false;
		        }
                ELSAVIO.Common.Logging.Logger.Info(string.Format("Update setup with Id {0} from shared memory", setupId));
        
                // Update setup
                success = SetupSqLite.UpdateFromSharedMemory(sharedMemoryName, projectId, setupId);
                // The return value of Commit becomes the result, so a failed commit leaves success
                // false and ends in a rollback.
                if (success) { 
			        ELSAVIO.Common.Logging.Logger.Info("UpdateFromSharedMemory succeeded");
			
			        // Commit the update
			        success = Commit();
			        if (!success) {
				        ELSAVIO.Common.Logging.Logger.Error("Commit failed");
			        }
		        } else { 
			       ELSAVIO.Common.Logging.Logger.Error("UpdateFromSharedMemory failed");
		        }

	        }
	        catch (Exception exc)
	        {
		       ELSAVIO.Common.Logging.Logger.Error(exc, 179, "UpdateFromSharedMemory");
		       // Any exception, including one thrown by Open or BeginTransaction, forces the
		       // rollback path in finally.
		       success = false;
	        }
	        finally
	        {
		        // Close database
		        if (IsOpen)
		        {
			        // The results of Rollback and Close are ignored, and the method returns
			        // success as set above.
			        if (!success)
			        {
				        Rollback();
			        }

			        Close();
		        }

		        ELSAVIO.Common.Logging.Logger.Info("Leave");
	        }

	        return success;
        }
        public bool Commit()
        {
	        ELSAVIO.Common.Logging.Logger.Info("Commit setup to database");
            return SetupSqLite.Commit();
        }
        public bool Rollback()
        {

            return SetupSqLite.Rollback();
        }
        public bool Close()
        {
	        ELSAVIO.Common.Logging.Logger.Info("Close database");
            return SetupSqLite.Close();
        }
        public bool CloseSetupSharedMemory()
        {
	        try{
		
					// An exception from the COM call is logged and becomes false.
					bool bRet = SetupSqLite.CloseSetupSharedMemory();
                    ELSAVIO.Common.Logging.Logger.Info(string.Format("Successful: {0}", bRet));
                    return bRet;
			   
	        }
	        catch (Exception exc)
	        {
		        ELSAVIO.Common.Logging.Logger.Error(exc, 224, "CloseSetupSharedMemory");

		        return false;
	        }
        }
        public bool LoadSetupFileToDatabase(string setupFilename, string projectId)
        {

            // This call has no logging or exception handling, so COM errors reach the caller.
            return SetupSqLite.LoadSetupFileToDatabase(setupFilename, projectId);

        }
        //Bypass InvokeMember calls to setupSqLite object
        public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, Object[] args)
        {
            // The member is looked up on the type from SqLiteType but invoked on the SetupSqLite
            // instance. SqLiteType throws InvalidComObjectException if no type can be obtained.
            return SqLiteType.InvokeMember(name, invokeAttr, binder, SetupSqLite, args);
        }



        public bool Add(LibWorkspace.ISetup setup, UnManagedSetupSqlite.raldaLor SetupObjectType, string projectId , string setupId)
        {
            // Typing the argument as object makes the runtime binder match the COM call against
            // object rather than ISetup.
            object argSetup = setup;
            // Convert.ToInt32 passes the enum's numeric value, not the enum type, to the COM
            // method.
            return SetupSqLite.Add(argSetup, Convert.ToInt32(SetupObjectType), projectId, setupId);

        }
    }
}
