/*
 * Declares P/Invoke signatures and their structures for user32 window handling, a kernel32
 * file-information query, and the ole32 calls an out-of-process COM server needs to publish class
 * factories. The ole32 calls follow a fixed order: each class object is registered with
 * CoRegisterClassObject, possibly suspended, then activated together with CoResumeClassObjects,
 * and later revoked by the cookie its registration returned. The HRESULT constants are the codes
 * an IClassFactory implementation returns from CreateInstance.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Windows API declarations (user32, kernel32, ole32) used across the parts.
    /// </summary>
    public static class NativeMethods
    {
        public const int S_OK = 0;
        /// <summary>
        /// Standard COM code for a CreateInstance request asking for an interface the object does
        /// not implement.
        /// </summary>
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        /// <summary>
        /// Standard COM code for a non-null pUnkOuter sent to a factory that does not support
        /// aggregation.
        /// </summary>
        public const int CLASS_E_NOAGGREGATION = unchecked((int)0x80040110);

        #region user32

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindow(IntPtr hWnd);

        /// <summary>
        /// The return value reports whether the window was disabled before the call, not whether
        /// the call succeeded.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnableWindow(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bEnable);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowEnabled(IntPtr hWnd);

        /// <summary>
        /// hWndInsertAfter is declared as int, so special insert-after values can be passed as
        /// plain numbers.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool UpdateWindow(IntPtr hWnd);

        /// <summary>
        /// Exposed as MessageBoxAPI with a uint owner handle; the return value is the ID of the
        /// button the user pressed.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MessageBoxW", CharSet = CharSet.Unicode)]
        public static extern int MessageBoxAPI(uint hWnd, string text, string caption, uint type);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// HandleRef keeps the managed owner of the handle alive until the call returns.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(HandleRef hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Gives screen coordinates; POINT converts implicitly to System.Drawing.Point.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetCursorPos(out POINT lpPoint);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, [MarshalAs(UnmanagedType.Bool)] bool bRepaint);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// Passing IntPtr.Zero unlocks; only one window can be locked at a time.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);

        /// <summary>
        /// Right and Bottom lie just outside the rectangle, so the width is Right - Left.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public static implicit operator System.Drawing.Point(POINT point)
            {
                return new System.Drawing.Point(point.X, point.Y);
            }
        }

        #endregion

        #region kernel32

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report the cause when the call returns
        /// false.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetFileInformationByHandle(SafeFileHandle hFile, ref BY_HANDLE_FILE_INFORMATION lpFileInformation);

        /// <summary>
        /// The size and the file index are each split into high and low halves: size =
        /// (FileSizeHigh &lt;&lt; 32) | FileSizeLow, so High 1 and Low 0 gives 4294967296 bytes.
        /// VolumeSerialNumber together with both FileIndex halves identifies the file.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BY_HANDLE_FILE_INFORMATION
        {
            public uint FileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME CreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastWriteTime;
            public uint VolumeSerialNumber;
            public uint FileSizeHigh;
            public uint FileSizeLow;
            public uint NumberOfLinks;
            public uint FileIndexHigh;
            public uint FileIndexLow;
        }

        #endregion

        #region ole32 (class objects of an out-of-process COM server)

        /// <summary>
        /// lpdwRegister receives the cookie that CoRevokeClassObject later needs.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int CoRegisterClassObject(ref Guid rclsid, [MarshalAs(UnmanagedType.Interface)] IClassFactory pUnk, CLSCTX dwClsContext, REGCLS flags, ref uint lpdwRegister);

        [DllImport("ole32.dll")]
        public static extern int CoRevokeClassObject(uint dwRegister);

        /// <summary>
        /// Activates, all at once, every class object registered with REGCLS.SUSPENDED.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int CoResumeClassObjects();

        /// <summary>
        /// The standard IClassFactory IID. Method order must follow the native vtable after
        /// IUnknown.
        /// </summary>
        [ComImport, ComVisible(false), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000001-0000-0000-C000-000000000046")]
        public interface IClassFactory
        {
            /// <summary>
            /// PreserveSig returns the HRESULT as an int instead of turning failures into
            /// exceptions.
            /// </summary>
            [PreserveSig]
            int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

            [PreserveSig]
            int LockServer(bool fLock);
        }

        [Flags]
        public enum CLSCTX : uint
        {
            INPROC_SERVER = 0x1,
            INPROC_HANDLER = 0x2,
            LOCAL_SERVER = 0x4,
            REMOTE_SERVER = 0x10
        }

        /// <summary>
        /// SINGLEUSE is 0, so it is the value when no flag is set. Flags combine, for example
        /// MULTIPLEUSE | SUSPENDED = 5.
        /// </summary>
        [Flags]
        public enum REGCLS : uint
        {
            SINGLEUSE = 0,
            MULTIPLEUSE = 1,
            MULTI_SEPARATE = 2,
            SUSPENDED = 4,
            SURROGATE = 8
        }

        #endregion
    }
}
