using Sytavio.Hardware.FlexCard.Native;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Interface to device functions
    /// </summary>
    internal class GeneralDevice : IGeneral
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralDevice"/> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public GeneralDevice(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Configures the pulse of the LEDs.
        /// </summary>
        /// <param name="cfg">Trigger configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetTrigger(TriggerConfigurationEx cfg)
        {
            return NativeMethods.fcbSetTrigger(handle, cfg);
        }

        /// <summary>
        /// Reads infos from FlexCard.
        /// </summary>
        /// <param name="infoHwSw">Struct with hardware and software infos.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetInfoFlexCard(out Info infoHwSw)
        {
            var allocatedMem = IntPtr.Zero;    
            
            // The driver allocates the memory and returns its pointer through allocatedMem. It
            // must be released with fcFreeMemory using the matching memory type.
            var result = NativeMethods.fcbGetInfoFlexCard(handle, ref allocatedMem);

            // The native struct is copied into managed memory before the free below. Reversing
            // that order would read released memory.
            var info = Marshal.PtrToStructure(allocatedMem, typeof(InfoInternal)) as InfoInternal?
                ?? new InfoInternal();

            infoHwSw = new Info(info);

            // The memory is freed whatever result was returned, using the type that matches the
            // info allocation.
            NativeMethods.fcFreeMemory(MemoryType.MemoryTypeInfoHwSw, allocatedMem);
     
            return result;
        }

        /// <summary>
        /// Receives all packets from FlexCard.
        /// </summary>
        /// <param name="packetList">List of received packets.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint Receive(ref List<PacketBase> packetList)
        {
            var  allocatedMem = IntPtr.Zero;

            var result = NativeMethods.fcbReceive(handle, ref allocatedMem);    

            // packetList is changed only on success with a non-null pointer. Otherwise the
            // caller's list stays as it was, so it can hold stale packets.
            if (result == 0 && allocatedMem != IntPtr.Zero)
            {
                // The packets are fully copied into managed objects before the native block is
                // freed on the next line.
                packetList = nativePacketHandler.GetPacketList(allocatedMem);

                NativeMethods.fcFreeMemory(MemoryType.MemoryTypePacket, allocatedMem);
            }

            return result;
        }

        /// <summary>
        /// Checks the version installed Devicedriver/Firmware.
        /// </summary>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint CheckVersion()
        {
            return NativeMethods.fcbCheckVersion(handle);
        }

        /// <summary>
        /// Sets the user-defined card ID.
        /// </summary>
        /// <param name="userDefinedCardId">User-defined ID.</param>
        /// <returns>see enum DeviceErrorCode</returns>       
        public uint SetUserDefinedCardId(uint userDefinedCardId)
        {
            return NativeMethods.fcbSetUserDefinedCardId(
                handle,
                userDefinedCardId);
        }

        /// <summary>
        /// Gets the user-defined ID.
        /// </summary>
        /// <param name="userDefinedCardId">User-defined ID.</param>
        /// <returns>see enum DeviceErrorCode</returns>       
        public uint GetUserDefinedCardId(ref uint userDefinedCardId)
        {
            return NativeMethods.fcbGetUserDefinedCardId(
                handle,
                ref userDefinedCardId);
        }

        /// <summary>
        /// Reinitializes the targeted message buffer configuration.
        /// </summary>
        /// <param name="busType">Bus type.</param>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ReinitializeCcMessageBuffer(BusType busType, Cc cc)
        {
            return NativeMethods.fcbReinitializeCcMessageBuffer(
                handle,
                busType,
                cc);
        }

        /// <summary>
        /// Returns the configured num's of cc.
        /// </summary>
        /// <param name="numberCc">Number of configured Communication Controllers.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetNumberCcs(NumberCC numberCc)
        {
            return NativeMethods.fcbGetNumberCcs(handle, numberCc);
        }

        /// <summary>
        /// If enable, received packages should not delete even the bus backend buffer
        /// is full.
        /// </summary>
        /// <param name="bcontinue">Enable flag.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetContinueOnPacketOverflow(bool bcontinue)
        {
            return NativeMethods.fcbSetContinueOnPacketOverflow(handle, bcontinue);
        }

        /// <summary>
        /// Resets timestamp.
        /// </summary>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ResetTimestamp()
        {
            return NativeMethods.fcbResetTimestamp(handle);
        }

        /// <summary>
        /// Gets the current timestamp and performance counter.
        /// </summary>
        /// <param name="timeStamp">Timestamp in nanoseconds.</param>
        /// <param name="performanceCounter">Performance counter in nanoseconds.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetTimestamp(ref ulong timeStamp, ref ulong performanceCounter)
        {
            return NativeMethods.fcbGetCurrentHighResTimeStamp(
                handle,
                ref timeStamp,
                ref performanceCounter);
        }

        /// <summary>
        /// Sets an event handle to be called by the device driver on specified notification.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="eventHandle">Event handle to set.</param>
        /// <param name="type">NotificationType.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetEvent(Cc cc, EventWaitHandle eventHandle, NotificationType type)
        {
            // The raw OS handle is taken without an extra reference count. The EventWaitHandle
            // must stay alive and undisposed for as long as the driver may signal it.
            return NativeMethods.fcbSetEventHandleV2(
                handle, cc, eventHandle.SafeWaitHandle.DangerousGetHandle(), type);
        }

        /// <summary>
        /// Sets the FlexCard timer configuration
        /// </summary>
        /// <param name="enable">Timer's enable state.</param>
        /// <param name="timerInterval">Timer interval.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetTimer(bool enable, uint timerInterval)
        {
            return NativeMethods.fcbSetTimer(handle, enable, timerInterval);
        }

        /// <summary>
        /// Sets packet notification configuration.
        /// </summary>
        /// <param name="enable">Packet notification enable state.</param>
        /// <param name="timerInterval">Packet notification interval.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint NotificationPacket(bool enable, uint timerInterval)
        {
            return NativeMethods.fcbNotificationPacket(handle, enable, timerInterval);
        }

        /// <summary>
        /// Configures the timestamp behavior of the cards.
        /// </summary>
        /// <param name="cfg">Configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ConfigureFlexCardTimeStamp(TimeStampCfg cfg)
        {
            var cfgInternal = new TimeStampCfgInternal(cfg);
            return NativeMethods.fcbConfigureFlexCardTimeStamp(handle, cfgInternal);
        }

        /// <summary>
        /// Configures notifications.
        /// </summary>
        /// <param name="enable">Should notification be enabled.</param>
        /// <param name="percentage">Notification percentage level.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetReceiveBufferLevelNotification(bool enable, uint percentage)
        {
            return NativeMethods.fcbSetReceiveBufferLevelNotification(
                handle,
                enable,
                percentage);
        }

        /// <summary>
        /// Returns the list of TinySlots configured.
        /// </summary>
        /// <param name="tinyInfoCollection">List if TinySlots configured.</param>
        /// <param name="numberOfTinySlots">Total number of TinySlots.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetTinyInfo(out TinyInfoCollection tinyInfoCollection, out byte numberOfTinySlots)
        {
            // The out parameter is set to 0 first because it is also passed by ref to the driver
            // and must be initialized.
            numberOfTinySlots = 0;

            TinyInfoCollectionInternal tinyInfoCollectionInternal = new TinyInfoCollectionInternal();

            var result = NativeMethods.fcbGetTinyInfo(
                handle, ref tinyInfoCollectionInternal, ref numberOfTinySlots);
            // A failed call gives a null collection. numberOfTinySlots holds whatever the driver
            // wrote, or 0.
            tinyInfoCollection = (result == 0) 
                ? new TinyInfoCollection(tinyInfoCollectionInternal) 
                : null;
            return result;
        }

        /// <summary>
        /// One handler per device, used by Receive to turn the native packet block into a list.
        /// </summary>
        private readonly INativePacketHandler nativePacketHandler = new OptimizedNativePacketHandler();

        /// <summary>
        /// Handle of the Device
        /// </summary>
        private readonly IntPtr handle;
    }
}
