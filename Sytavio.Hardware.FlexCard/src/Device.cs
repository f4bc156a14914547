/*
 * Wraps one opened FlexCard: the constructor opens the card by id and gives the same native handle
 * to eight sub-device objects, which the interface-typed properties expose. Static helpers list
 * the attached cards from a native linked list and turn error numbers into text, code and type.
 * Raw packet receive and free pass straight to native calls on the handle. Dispose and the
 * finalizer both close the handle through one path.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    public class Device : IDisposable
    {
        public const byte PayloadMaximum = 127;

        private readonly FRDevice flexRayDevice;
        private readonly SelfSyncDevice selfSyncDevice;
        private readonly CANDevice canDevice;
        private readonly GeneralDevice generalDevice;
        private readonly TerminationDevice terminationDevice;
        private readonly FirmwareDevice firmwareDevice;
        private readonly CANFDDevice canFdDevice;
        private readonly EthernetDevice ethernetDevice;

        private IntPtr handle;
        private bool disposed;

        public Device(uint flexCardId)
        {
            // fcbOpen fills handle. A nonzero result becomes the exception message, so no
            // sub-device is ever built on a failed open.
            uint error = NativeMethods.fcbOpen(out handle, flexCardId);
            if (error != 0)
            {
                throw new ArgumentException(GetErrorText(error));
            }

            // Every sub-device holds this same handle, so none of them should be used after
            // Dispose closes it.
            flexRayDevice = new FRDevice(handle);
            generalDevice = new GeneralDevice(handle);
            selfSyncDevice = new SelfSyncDevice(handle);
            canDevice = new CANDevice(handle);
            canFdDevice = new CANFDDevice(handle);
            terminationDevice = new TerminationDevice(handle);
            firmwareDevice = new FirmwareDevice(handle);
            ethernetDevice = new EthernetDevice(handle);
        }

        ~Device()
        {
            Dispose(false);
        }

        public IntPtr Handle => handle;

        public IFlexRay FlexRay => flexRayDevice;

        public IControllerAreaNetwork CAN => canDevice;

        public ICANFD CANFD => canFdDevice;

        public IEthernet Ethernet => ethernetDevice;

        public IGeneral General => generalDevice;

        public IFirmware Firmware => firmwareDevice;

        public ITermination Termination => terminationDevice;

        public ISelfSync SelfSync => selfSyncDevice;

        public static uint SetGlobalConfig(string key, string value)
        {
            return NativeMethods.SetGlobalConfig(key, value);
        }

        /// <summary>
        /// A null list is replaced by a local one the caller never sees, so callers must pass their
        /// own list to get results. Any existing entries are cleared first.
        /// </summary>
        public static uint EnumerateDevices(List<Info> infos, bool getBusy)
        {
            if (infos == null)
            {
                infos = new List<Info>();
            }

            IntPtr head = IntPtr.Zero;

            infos.Clear();

            uint result = NativeMethods.GetEnumFlexCardsV3(ref head, getBusy);

            InfoInternal firstInfo = Marshal.PtrToStructure(head, typeof(InfoInternal)) as InfoInternal? ?? new InfoInternal();
            Info info = new Info(firstInfo);
            // Only a non-zero head adds the first card. Each node's Next then links to the
            // following node until a zero pointer ends the walk. For example, three cards give
            // head→A, A.Next→B, B.Next→zero.
            if (IntPtr.Zero != head)
            {
                infos.Add(info);
            }

            var next = firstInfo.Next;

            while (IntPtr.Zero != next)
            {
                var internalInfo = (InfoInternal)Marshal.PtrToStructure(next, typeof(InfoInternal));
                infos.Add(new Info(internalInfo));
                next = internalInfo.Next;
            }

            // All nodes are copied into managed Info objects before this single call releases the
            // list from head.
            NativeMethods.fcFreeMemory(MemoryType.MemoryTypeInfoHwSw, head);

            return result;
        }

        /// <summary>
        /// The text is copied by PtrToStringAnsi before the native buffer is freed. The return
        /// value is the lookup's status, not the error passed in.
        /// </summary>
        public static uint GetErrorText(uint error, out string text)
        {
            IntPtr message = IntPtr.Zero;

            uint result = NativeMethods.fcGetErrorText(error, ref message);
            text = Marshal.PtrToStringAnsi(message);

            NativeMethods.fcFreeMemory(MemoryType.MemoryTypeString, message);

            return result;
        }

        public static uint GetErrorCode(uint error)
        {
            return NativeMethods.fcGetErrorCode(error);
        }

        public static ErrorType GetErrorType(uint error)
        {
            return NativeMethods.fcGetErrorType(error);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// packets is zeroed before the native call. A filled result belongs to the caller, who
        /// releases it through FreeRawPackets.
        /// </summary>
        internal uint ReceiveRawPackets(ref IntPtr packets)
        {
            packets = IntPtr.Zero;
            return NativeMethods.fcbReceive(handle, ref packets);
        }

        internal uint FreeRawPackets(IntPtr packets)
        {
            return NativeMethods.fcFreeMemory(MemoryType.MemoryTypePacket, packets);
        }

        /// <summary>
        /// Discards the lookup status and is used to build the constructor's exception message.
        /// </summary>
        private string GetErrorText(uint error)
        {
            GetErrorText(error, out string text);
            return text;
        }

        /// <summary>
        /// disposing is true from Dispose and false from the finalizer, so the sleep runs only on
        /// an explicit Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Managed resource.

                    System.Threading.Thread.Sleep(150);
                }

                // Unmanaged resource.

                if (NativeMethods.fcbClose(handle) == 0)
                {
                    // handle is cleared only when fcbClose reports 0.
                    handle = IntPtr.Zero;
                }
            }

            // Set even when close fails, so close is attempted at most once across Dispose and the
            // finalizer.
            disposed = true;
        }
    }
}
