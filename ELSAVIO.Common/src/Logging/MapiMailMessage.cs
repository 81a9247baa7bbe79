/*
 * Builds a Simple MAPI message from the subject, body, attachment paths and recipients, copies it
 * into unmanaged memory and calls MAPISendMail so the default mail client opens its compose
 * window. ShowDialog lays the attachment descriptors out as one contiguous unmanaged array and
 * passes recipients through the collection's interop representation. It frees both in a finally
 * block whether the call returns or throws. Any result other than success or a user cancel is
 * logged and reported to mapiErrorEventHandler subscribers together with the subject and body.
 */
namespace ELSAVIO.Common.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A mail with attachments, handed to the default mail client through Simple MAPI
    /// (MAPISendMail in mapi32.dll), which shows it to the user for sending.
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>
        /// Lets the mail client show its logon prompt when no session exists yet; it is combined
        /// with MAPI_DIALOG in the MAPISendMail call.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int SUCCESS_SUCCESS = 0;
        /// <summary>
        /// MAPISendMail returns this when the user closes the compose window without sending;
        /// ShowDialog treats it like success and raises no error.
        /// </summary>
        private const int MAPI_USER_ABORT = 1;

        private readonly string subject;
        private readonly string body;

        /// <summary>
        /// Raised when the mail client cannot take the message.
        /// </summary>
        public event EventHandler<MapiErrorEventArgs> mapiErrorEventHandler;

        public MapiMailMessage(string subject, string body)
        {
            this.subject = subject;
            this.body = body;
        }

        /// <summary>
        /// Full paths of the attachments.
        /// </summary>
        public List<string> Files { get; } = new List<string>();

        public RecipientCollection Recipients { get; } = new RecipientCollection();

        /// <summary>
        /// Opens the mail client's compose dialog; a failure (other than the user cancelling) is
        /// logged and raises mapiErrorEventHandler.
        /// </summary>
        public void ShowDialog()
        {
            int result;
            var message = new MapiHelperInterop.MapiMessage { Subject = this.subject, NoteText = this.body };
            var recipients = this.Recipients.GetInteropRepresentation();
            // Stride of one MapiFileDesc in the unmanaged array, so slot i starts at files + i *
            // fileSize.
            var fileSize = Marshal.SizeOf(typeof(MapiHelperInterop.MapiFileDesc));
            // With no attachments nothing is allocated: Files stays IntPtr.Zero and FileCount is
            // 0, which the finally block checks before freeing.
            var files = this.Files.Count == 0 ? IntPtr.Zero : Marshal.AllocHGlobal(this.Files.Count * fileSize);
            try
            {
                message.RecipCount = this.Recipients.Count;
                message.Recips = recipients.Handle;
                for (int i = 0; i < this.Files.Count; i++)
                {
                    // Position -1 keeps the attachment out of the body text; Name is only the file
                    // name the client displays, while Path gives the full path it reads.
                    var file = new MapiHelperInterop.MapiFileDesc { Position = -1, Path = this.Files[i], Name = System.IO.Path.GetFileName(this.Files[i]) };
                    // fDeleteOld is false because the block is freshly allocated and holds no
                    // strings to free. Example: if fileSize were 24, the third file (i = 2) would
                    // be written at files + 48.
                    Marshal.StructureToPtr(file, (IntPtr)(files.ToInt64() + i * fileSize), false);
                }
                message.FileCount = this.Files.Count;
                message.Files = files;
                // No session and no parent window are passed, and reserved must be 0.
                result = MapiHelperInterop.MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any exception, for example when mapi32.dll cannot be loaded, becomes -1 so the
                // failure path below logs it and raises the event.
                result = -1;
            }
            finally
            {
                for (int i = 0; files != IntPtr.Zero && i < this.Files.Count; i++)
                    Marshal.DestroyStructure((IntPtr)(files.ToInt64() + i * fileSize), typeof(MapiHelperInterop.MapiFileDesc));
                if (files != IntPtr.Zero)
                    Marshal.FreeHGlobal(files);
                recipients.Dispose();
            }

            // Only real failures reach the event; a cancelled dialog stays silent.
            if (result != SUCCESS_SUCCESS && result != MAPI_USER_ABORT)
            {
                Logger.Warn("MAPISendMail failed with " + result);
                // Passing subject and body lets a subscriber deliver the same text some other way.
                this.mapiErrorEventHandler?.Invoke(this, new MapiErrorEventArgs(this.subject, this.body));
            }
        }

        /// <summary>
        /// Simple MAPI declarations.
        /// </summary>
        internal static class MapiHelperInterop
        {
            /// <summary>
            /// A class rather than a struct, so the marshaller passes a pointer to it as
            /// MAPISendMail's message argument. The field order must match the native MapiMessage,
            /// and strings go as ANSI char pointers.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class MapiMessage
            {
                public int Reserved;
                public string Subject;
                public string NoteText;
                public string MessageType;
                public string DateReceived;
                public string ConversationID;
                public int Flags;
                public IntPtr Originator;
                public int RecipCount;
                public IntPtr Recips;
                public int FileCount;
                public IntPtr Files;
            }

            /// <summary>
            /// The field order must match the native MapiFileDesc; Type is left IntPtr.Zero, so no
            /// file type is given.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public struct MapiFileDesc
            {
                public int Reserved;
                public int Flags;
                public int Position;
                public string Path;
                public string Name;
                public IntPtr Type;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public struct MapiRecipDesc
            {
                public int Reserved;
                public int RecipientClass;
                public string Name;
                public string Address;
                public int EIDSize;
                public IntPtr EntryID;
            }

            /// <summary>
            /// Uses the ANSI entry point, matching the CharSet of the structures above.
            /// </summary>
            [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
            public static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);
        }
    }
}
