/*
 * Wraps one existing Win32 named event through kernel32 calls. Open must succeed before Set or
 * WaitOne do anything. Close releases the handle, and the finalizer calls Close as well. The
 * handle field is the only state, and zero means not open. The class only opens events by name and
 * never creates one.
 */
using System;
using System.Runtime.InteropServices;

namespace ELSAVIO.Common
{
    public class MpEventAPI
    {
        // rights
        private const UInt32 STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        private const UInt32 SYNCHRONIZE = 0x00100000;
        /// <summary>
        /// Equals STANDARD_RIGHTS_REQUIRED | SYNCHRONIZE | 0x3, that is 0x000F0000 | 0x00100000 |
        /// 0x3 = 0x1F0003; Open requests this full access.
        /// </summary>
        private const UInt32 EVENT_ALL_ACCESS = 0x1F0003;
        private const UInt32 EVENT_MODIFY_STATE = 0x0002;

        // error codes
        private const Int64 ERROR_FILE_NOT_FOUND = 0x00000002L;

        // return values for WaitForSingleObject
        private const UInt32 INFINITE = 0xFFFFFFFF;
        private const UInt32 WAIT_ABANDONED = 0x00000080;
        private const UInt32 WAIT_OBJECT_0 = 0x00000000;
        private const UInt32 WAIT_TIMEOUT = 0x00000102;

        /// <summary>
        /// Values combine bitwise, e.g. SYNCHRONIZE | EVENT_MODIFY_STATE = 0x00100002 grants
        /// waiting and setting only.
        /// </summary>
        [Flags]
        public enum SyncObjectAccess : uint
        {
            //Standard
            DELETE = 0x00010000,
            READ_CONTROL = 0x00020000,
            WRITE_DAC = 0x00040000,
            WRITE_OWNER = 0x00080000,
            SYNCHRONIZE = 0x00100000,

            //Event
            EVENT_ALL_ACCESS = 0x001F0003,
            EVENT_MODIFY_STATE = 0x00000002,

            //Mutex
            MUTEX_ALL_ACCESS = 0x001F0001,
            MUTEX_MODIFY_STATE = 0x00000001,

            //Semaphore
            SEMAPHORE_ALL_ACCESS = 0x001F0003,
            SEMAPHORE_MODIFY_STATE = 0x00000002,

            //Timer
            TIMER_ALL_ACCESS = 0x001F0003,
            TIMER_MODIFY_STATE = 0x00000002,
            TIMER_QUERY_STATE = 0x00000001,
        }
        [DllImport("Kernel32.dll", EntryPoint = "OpenEvent", SetLastError = true)]
        static extern System.IntPtr OpenEvent(uint dwDesiredAccess, bool bInheritHandle, string lpName);

        [DllImport("kernel32.dll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
        static extern uint WaitForSingleObject(System.IntPtr hHandle, uint dwMilliseconds);
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        static extern bool CloseHandle(IntPtr hHandle);
        [DllImport("kernel32.dll", EntryPoint = "SetEvent")]
        static extern bool SetEvent(System.IntPtr hEvent);

        private IntPtr hHandle = System.IntPtr.Zero;

        ~MpEventAPI()
        {
            Close();
        }

        public bool IsOpen
        {
            get
            {
                if(hHandle == System.IntPtr.Zero)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns false when OpenEvent gives a null handle, e.g. no event of that name exists or
        /// access is denied; the field is then zero, so Set and WaitOne return false at once.
        /// </summary>
        public bool Open(string eventEname)
        {            
            hHandle = OpenEvent(EVENT_ALL_ACCESS, false, eventEname);

            if(hHandle != System.IntPtr.Zero)
            {
                return true;
            }
            return false;
        }

        public bool Set()
        {
            if (hHandle == System.IntPtr.Zero)
            {
                return false;
            }

            return SetEvent(hHandle);
        }

        /// <summary>
        /// Only WAIT_OBJECT_0 counts as signalled; a timeout, an abandoned wait or a failed call
        /// all return false, so callers cannot tell them apart. Passing 0xFFFFFFFF waits without
        /// limit.
        /// </summary>
        public bool WaitOne(UInt32 dwMillisecond)
        {
            if (hHandle == System.IntPtr.Zero)
            {
                return false;
            }

            if(WaitForSingleObject(hHandle,dwMillisecond) == WAIT_OBJECT_0)
            {
                return true;
            }

            return false;
            
        }

        /// <summary>
        /// Resetting the field after closing means repeated calls, including the one from the
        /// finalizer, close the handle only once.
        /// </summary>
        public void Close()
        {
            if (hHandle != System.IntPtr.Zero)
            {
                CloseHandle(hHandle);
                hHandle = System.IntPtr.Zero;
            }
        }
    }
}
