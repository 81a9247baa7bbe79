/*
 * Supplies a window handle that WinForms can use as an owner. The handle is read lazily from a
 * named shared-memory section that stores an ASCII decimal number after a two-byte length, and is
 * then cached. The constructor writes the given form's own handle, in the same layout, to a
 * section named after the process id. It also hooks the form so that it opens centered over the
 * main window and raises that window when it closes. Failures are swallowed or logged and leave
 * IntPtr.Zero.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Windows.Forms;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
    public class IWin32MainframeWnd : IWin32Window
    {
        /// <summary>
        /// Name of the shared section that holds the main window handle; GetMainWindowHandle only
        /// opens it and never creates it.
        /// </summary>
        const string applicationWindowShmName = "1752B261-7B34-4beb-865A-527BD839DD54";

        /// <summary>
        /// Cached main window handle. Zero means it has not been read yet, so a failed read is
        /// simply retried on the next Handle access.
        /// </summary>
        private IntPtr _hwnd = IntPtr.Zero;

        public IWin32MainframeWnd(Form wnd)
        {
            try
            {
                if (wnd != null)
                {
                    int hwnd = wnd.Handle.ToInt32();
                    if (NativeMethods.IsWindow(wnd.Handle))
                    {
                        SetExtendedAddinHandle(hwnd);
                    }

                    wnd.Load += Wnd_Load;
                    wnd.FormClosed += Wnd_FormClosed;
                }
            }
            catch (Exception)
            {
            }
        }

        private void Wnd_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Goes through Handle, so the main window handle is read once and cached.
            NativeMethods.BringWindowToTop(Handle);
        }

        private void Wnd_Load(object sender, EventArgs e)
        {
            try
            {
                Form form = sender as Form;
                if (form == null)
                    return;

                IntPtr p = GetMainWindowHandle();
                NativeMethods.RECT rc = new NativeMethods.RECT();
                NativeMethods.GetWindowRect(p, ref rc);
                form.StartPosition = FormStartPosition.Manual;
                // Centers on the main window's rectangle: with Left 100, Right 900 and a 400-wide
                // form, X is 100 + 400 - 200 = 300; Y follows the same way from Top and Bottom.
                // The Manual start position keeps this Location.
                form.Location = new Point(rc.Left + ((rc.Right - rc.Left) / 2) - (form.Width / 2),
                                          rc.Top + ((rc.Bottom - rc.Top) / 2) - (form.Height / 2));
            }
            catch (Exception)
            {
            }
        }

        public IntPtr Handle
        {
            get
            {
                if (_hwnd == IntPtr.Zero)
                    _hwnd = GetMainWindowHandle();
                return _hwnd;
            }
        }

        /// <summary>
        /// Writes to the section named mpAddinHandle plus the process id, e.g. mpAddinHandle4321: a
        /// ushort length at offset 0 and the ASCII digits from offset 2, so 1234 is stored as 4
        /// followed by the bytes of "1234". OpenExisting throws when no such section exists; that
        /// is logged and false is returned.
        /// </summary>
        private bool SetExtendedAddinHandle(int extAddinHandle)
        {
            bool rc = false;
            try
            {
                var pid = Process.GetCurrentProcess().Id;
                string mapName = string.Format("mpAddinHandle{0}", pid);

                var txtToWrite = string.Format("{0}", extAddinHandle);
                byte[] b = Encoding.ASCII.GetBytes(txtToWrite);
                using (var mmfile = MemoryMappedFile.OpenExisting(mapName))
                {
                    if (mmfile != null)
                    {
                        using (var accessor = mmfile.CreateViewAccessor())
                        {
                            accessor.Write(0, (ushort)(b.Length));
                            accessor.WriteArray(2, b, 0, b.Length);
                            accessor.Flush();
                        }
                    }
                }

                rc = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return rc;
        }

        /// <summary>
        /// Reads the same layout from the fixed-name section: the ushort at offset 0 sizes the byte
        /// array, and the ASCII text from offset 2 is parsed with Convert.ToInt32. A missing
        /// section or non-numeric text is swallowed and yields IntPtr.Zero.
        /// </summary>
        public static IntPtr GetMainWindowHandle()
        {
            IntPtr rc = IntPtr.Zero;
            try
            {
                int hwdValue = 0;
                var txt = "0";
                using (var mmfile = MemoryMappedFile.OpenExisting(applicationWindowShmName))
                {
                    using (var accessor = mmfile.CreateViewAccessor())
                    {
                        byte[] bytes = new byte[accessor.ReadUInt16(0)];
                        accessor.ReadArray(2, bytes, 0, bytes.Length);
                        txt = Encoding.ASCII.GetString(bytes);
                    }
                }
                hwdValue = Convert.ToInt32(txt);
                rc = new IntPtr(hwdValue);
            }
            catch (Exception)
            {
            }

            return rc;
        }
    }
}
