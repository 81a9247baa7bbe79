namespace ELSAVIO.Common.Logging
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A collection of mail recipients.
    /// </summary>
    public class RecipientCollection : CollectionBase
    {
        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void Add(Recipient value)
        {
            // Only Recipient objects can enter the list, so the cast in InteropRecipientCollection
            // holds.
            this.List.Add(value);
        }

        /// <summary>
        /// Adds the specified address.
        /// </summary>
        /// <param name="address">The address.</param>
        public void Add(string address)
        {
            this.Add(new Recipient(address));
        }

        /// <summary>
        /// Gets the interop representation.
        /// </summary>
        /// <returns></returns>
        internal InteropRecipientCollection GetInteropRepresentation()
        {
            // The caller owns the unmanaged memory and must Dispose the result. Being a struct,
            // copies share one handle, so only one copy may be disposed.
            return new InteropRecipientCollection(this);
        }

        /// <summary>
        /// Unmanaged array of recipient descriptions.
        /// </summary>
        internal struct InteropRecipientCollection : IDisposable
        {
            /// <summary>
            /// The handle
            /// </summary>
            private IntPtr handle;

            /// <summary>
            /// The count
            /// </summary>
            private int count;

            /// <summary>
            /// Initializes a new instance of the <see cref="InteropRecipientCollection" /> struct.
            /// </summary>
            /// <param name="outer">The outer.</param>
            public InteropRecipientCollection(ICollection outer)
            {
                this.count = outer.Count;
                // An empty collection allocates nothing and leaves a zero handle, which Dispose
                // skips.
                if (this.count == 0)
                    this.handle = IntPtr.Zero;
                else {
                    var interopType = typeof(MapiMailMessage.MapiHelperInterop.MapiRecipDesc);
                    var size = Marshal.SizeOf(interopType);
                    // One contiguous block is laid out as an array. For example, if the struct
                    // size were 24, three recipients would take 72 bytes at offsets 0, 24 and 48.
                    this.handle = Marshal.AllocHGlobal(this.count * size);
                    var ptr = this.handle.ToInt64();
                    foreach (object item in outer)
                    {
                        // fDeleteOld is false because the fresh block holds no earlier structures.
                        // Any unmanaged field copies made here are released by DestroyStructure in
                        // Dispose.
                        Marshal.StructureToPtr(((Recipient)item).GetInteropRepresentation(),
                                     (IntPtr)ptr, false);
                        ptr += size;
                    }
                }
            }

            /// <summary>
            /// Gets the handle.
            /// </summary>
            /// <value>
            /// The handle.
            /// </value>
            public IntPtr Handle
            {
                get { return this.handle; }
            }

            /// <summary>
            /// Releases the unmanaged memory.
            /// </summary>
            public void Dispose()
            {
                // A zero handle means the collection was empty or this copy was already disposed.
                if (this.handle == IntPtr.Zero)
                    return;

                Type interopRecipientType = typeof(MapiMailMessage.MapiHelperInterop.MapiRecipDesc);
                int size = Marshal.SizeOf(interopRecipientType);
                var ptr = this.handle.ToInt64();

                // Fields must be destroyed before the block is freed. Otherwise their allocations
                // would become unreachable.
                for (int i = 0; i < this.count; i++)
                {
                    Marshal.DestroyStructure((IntPtr)ptr, interopRecipientType);
                    ptr += size;
                }
                Marshal.FreeHGlobal(this.handle);
                // Resetting makes a second Dispose on this same copy do nothing.
                this.handle = IntPtr.Zero;
                this.count = 0;
            }
        }
    }
}
