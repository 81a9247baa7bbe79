/*
 * Works with an external user-script program through a named shared-memory block and a named
 * manual-reset event. CreateConnection looks for that program's process and an existing block. If
 * it finds none, it creates the block, writes an initial zeroed status record into it and creates
 * the event. IsCompleted polls the event without waiting. GetInformation copies the current status
 * record, error line and error text out of the block. CloseConnection releases both handles;
 * CreateConnection calls it first and again whenever it fails.
 */
using System;
using System.Linq;
using System.IO.MemoryMappedFiles;
using System.IO;
using System.Runtime.InteropServices;

using System.Threading;
using System.IO.Pipes;
using zalteNia;
using ELSAVIO.Common.Logging;
using System.Windows.Forms;
using ELSAVIO.Common;
namespace lorbeVio
{
    public class CNetUserScriptWatcher
    {
        /// <summary>
        /// Name of the event whose signalled state IsCompleted reports.
        /// </summary>
        const string EventName = "1E1D2E0E-8982-43e9-898A-23539270FC8E";
        /// <summary>
        /// Name of the shared block that holds one stRunningStatus record.
        /// </summary>
        const string ShmName = "58A3FD1F-8F69-49a2-B2E2-82B98707C603";
        /// <summary>
        /// Passed to VB6Component.GetComponentPid. A result of -1 means the program is not running.
        /// </summary>
        const string UserProgramId = "mp_soa_tool_userprog.application";
        Form _mainframe = null;
        IComponentInterface _Component = null;
        stRunningStatus _RunningStatus = new stRunningStatus();
        MemoryMappedFile _MemFile = null;
        EventWaitHandle _Event = null;
        /// <summary>
        /// Marshalled layout of the record: two 4-byte integers followed by an inline
        /// 2048-character string buffer. With the default ANSI character set this comes to 4 + 4 +
        /// 2048 = 2056 bytes, which also sets the block size.
        /// </summary>
        struct stRunningStatus
        {
            [MarshalAs(UnmanagedType.I4)]
            public int Status;
            [MarshalAs(UnmanagedType.I4)]
            public int LineError;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
            public string DescriptionError;
        }
        public CNetUserScriptWatcher()
        {
            _RunningStatus = new stRunningStatus();
            _RunningStatus.Status = 0;
            _RunningStatus.LineError = 0;
            _RunningStatus.DescriptionError = "";
        }
        public IComponentInterface Component
        {
            get { return _Component; }
            set { _Component = value; }
        }

        /// <summary>
        /// ScriptRunning is true only when the program's process is found and the block already
        /// exists. In that case nothing is created and the result is false. Otherwise the method
        /// creates the block at the record's marshalled size, writes the record and creates the
        /// event. It returns true only if all three steps succeed.
        /// </summary>
        public bool CreateConnection(out bool ScriptRunning)
        {
            bool iResult = false;
            long lShmSize = 0;
            byte[] data = null;
            
            ScriptRunning = false;
            CloseConnection();  //This function does not need to be raised, but prevents creation of another mapping
                                //or event when ActiveX keeps the connection open from running script
            data = UnManagedBusinessDataLayer.StructureToByteArray(_RunningStatus);
            if (data == null) goto END;
            lShmSize = data.Length;
            if (!(lShmSize > 0)) goto END;

            int pid = -1;
            if (!String.IsNullOrEmpty(UserProgramId))
                pid = VB6Component.GetComponentPid(UserProgramId);
            if (pid != -1)
            {
                try
                {
                    using (MemoryMappedFile MMFile = MemoryMappedFile.OpenExisting(ShmName))
                    {
                        if (MMFile != null) ScriptRunning = true;
                    }
                }
                catch (FileNotFoundException) { }    //File according name not exists, so script isn't running
            }
            if (!ScriptRunning)
            {
                try
                {
                    // CreateNew fails if a block with this name already exists, and the catch
                    // below turns that into a false result.
                    _MemFile = MemoryMappedFile.CreateNew(ShmName, lShmSize);
                    if (_MemFile != null)
                    {
                        long lOffset = 0;
                        using (MemoryMappedViewAccessor acc = _MemFile.CreateViewAccessor())
                        {
                            if (acc != null)
                            {
                                acc.WriteArray(lOffset, data, 0, data.Length);
                                // The event starts unsignalled. Because it is manual-reset, once
                                // it is set every later IsCompleted poll reports completion.
                                _Event = new EventWaitHandle(false, EventResetMode.ManualReset, EventName);
                                if (_Event != null) iResult = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            END:
            if (!iResult) CloseConnection();
            return iResult;
        }

        /// <summary>
        /// Safe to call repeatedly, since each handle is checked for null and cleared. Always
        /// returns true.
        /// </summary>
        public bool CloseConnection()
        {
            bool iResult = false;
            if (_MemFile != null)
            {
                _MemFile.Dispose();
                _MemFile = null;
            }
            if (_Event != null)
            {
                _Event.Close();
                _Event.Dispose();
                _Event = null;
            }
        
            iResult = true;
            return iResult;
        }

        public bool IsCompleted
        {
            get
            {
                // With no event, for example before CreateConnection or after CloseConnection, the
                // script counts as completed.
                if (_Event == null) return true;
                if (_Event.WaitOne(0)) return true;
                return false;
            }
        }
        /// <summary>
        /// Returns false and leaves the ref arguments unchanged when no block is open or the read
        /// fails. Otherwise it refreshes _RunningStatus from the block and copies its three fields
        /// out.
        /// </summary>
        public bool GetInformation(ref int Status, ref int LineError, ref string DescriptionError)
        {
            bool iResult = false;
            MemoryMappedViewAccessor acc = null;
            long size = 0;
            byte[] info = null;

            if (_MemFile == null) goto END;
            try
            {
                size = Marshal.SizeOf(typeof(stRunningStatus));
                acc = _MemFile.CreateViewAccessor(0, size);
                if (acc != null)
                {
                    info = new byte[Marshal.SizeOf(typeof(stRunningStatus))];
                    acc.ReadArray(0, info, 0, info.Length);
                    _RunningStatus = ByteArrayToStructure<stRunningStatus>(info);
                    DescriptionError = _RunningStatus.DescriptionError;
                    LineError = _RunningStatus.LineError;
                    Status = _RunningStatus.Status;
                    iResult = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        END:
            if (acc != null)
            {
                acc.Dispose();
                acc = null;
            }
            return iResult;
        }
        /// <summary>
        /// Copies the bytes into unmanaged memory of the struct's marshalled size, then lets the
        /// marshaller rebuild T, which turns the inline buffer back into a string. The array must
        /// contain at least that many bytes.
        /// </summary>
        private T ByteArrayToStructure<T>(byte[] bytearray)
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr nptr = Marshal.AllocHGlobal(size);
            Marshal.Copy(bytearray, 0, nptr, size);
            T str = (T)Marshal.PtrToStructure(nptr, typeof(T));
            Marshal.FreeHGlobal(nptr);
            return str;
        }
        public Form MainFrame
        {
            get { return _mainframe; }
            set { _mainframe = value; }
        }
    }
}
