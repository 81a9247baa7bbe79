/*
 * Declares Win32 file-mapping imports for shared memory. A caller creates or opens a named mapping
 * with CreateFileMapping, maps a view with MapViewOfFile, and copies bytes in with
 * CopyMemoryWrite. It then flushes with FlushViewOfFile, unmaps with UnmapViewOfFile and closes
 * with CloseHandle, in that order. The private constants supply the protection and access
 * arguments for these calls.
 */
namespace ELSAVIO.Common.SharedMemory
{
    using System;
    using System.Runtime.InteropServices;

    public static class SharedMemoryWrapper
    {
        /// <summary>
        /// When passed as hFile, this value makes CreateFileMapping back the mapping with the
        /// system paging file instead of a disk file.
        /// </summary>
        private const UInt32 INVALID_HANDLE_VALUE = 0xFFFFFFFF;
        private const UInt32 SECTION_QUERY = 0x0001;

        private const UInt32 SECTION_MAP_WRITE = 0x0002;
        private const UInt32 SECTION_MAP_READ = 0x0004;
        private const UInt32 SECTION_MAP_EXECUTE = 0x0008;
        private const UInt32 SECTION_EXTEND_SIZE = 0x0010;
        private const UInt32 SECTION_MAP_EXECUTE_EXPLICIT = 0x0020;
        private const UInt32 STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        /// <summary>
        /// This works out to 0xF001F, the same value as FILE_MAP_ALL_ACCESS.
        /// </summary>
        private const UInt32 SECTION_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED | SECTION_QUERY |
                                                   SECTION_MAP_WRITE |
                                                   SECTION_MAP_READ |
                                                   SECTION_MAP_EXECUTE |
                                                   SECTION_EXTEND_SIZE;
        private const int FILE_MAP_WRITE = 0x0002;

        private const UInt32 FILE_MAP_ALL_ACCESS = 0xF001F;

        private const int PAGE_READWRITE = 0x04;
        #region SharedMemoryFunctions

        /// <summary>
        /// The maximum size is split into high and low 32-bit halves; 1 MB is passed as high 0 and
        /// low 1048576. On failure the call returns IntPtr.Zero, and SetLastError lets
        /// Marshal.GetLastWin32Error report the cause.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFileMapping([In] UInt32 hFile,
                                      [In, Optional] ref SECURITY_ATTRIBUTES lpAttributes,
                                      [In] int flProtect,
                                      [In] int dwMaximumSizeHigh,
                                      [In] int dwMaximumSizeLow,
                                      [In, Optional] string lpName);

        /// <summary>
        /// The offset is split into high and low halves like the size. Mapping 0 bytes maps to the
        /// end of the mapping. The call returns the view's base address, or IntPtr.Zero on failure.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern IntPtr MapViewOfFile([In] IntPtr hFileMappingObject,
                                                  [In] int dwDesiredAccess,
                                                  [In] int dwFileOffsetHigh,
                                                  [In] int dwFileOffsetLow,
                                                  [In] int dwNumberOfBytesToMap);

        [DllImport("kernel32", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hFile);

        [DllImport("kernel32")]
        public static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        /// <summary>
        /// Passing 0 bytes flushes the whole view.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool FlushViewOfFile(IntPtr lpBaseAddress, int dwNumberOfBytesToFlush);

        /// <summary>
        /// This binds RtlMoveMemory under another name: it copies size bytes from src to dest,
        /// tolerates overlapping ranges, and returns nothing.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemoryWrite(IntPtr dest, IntPtr src, int size);

        /// <summary>
        /// The sequential layout matches the native struct, and nLength must hold its byte size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_ATTRIBUTES
        {
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            public bool bInheritHandle;
        }

        [Flags]
        internal enum FileMapProtection : uint
        {
            SectionCommit = 0x8000000,
            SectionImage = 0x1000000,
            SectionNoCache = 0x10000000,
            SectionReserve = 0x4000000,
            PageReadonly = 0x02,
            PageReadWrite = 0x04,
            PageWriteCopy = 0x08,
            PageExecuteRead = 0x20,
            PageExecuteReadWrite = 0x40
        }

        /// <summary>
        /// FileMapAllAccess (0x1f) covers the copy, write and read bits plus 0x8 and 0x10.
        /// </summary>
        [Flags]
        internal enum FileMapAccess : uint
        {
            FileMapCopy = 0x0001,
            FileMapWrite = 0x0002,
            FileMapRead = 0x0004,
            FileMapAllAccess = 0x001f,
            fileMapExecute = 0x0020
        }

        #endregion
    }
}
