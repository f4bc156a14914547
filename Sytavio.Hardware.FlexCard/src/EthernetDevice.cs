/*
 * Wraps the ethernet functions of the native card library behind IEthernet: each method passes the
 * stored device handle and its arguments to one NativeMethods call and returns that call's error
 * code unchanged. Only SetCcConfiguration does more, converting the public configuration to its
 * internal form and freeing that form's unmanaged VLAN memory afterwards.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    internal class EthernetDevice : IEthernet
    {
        /// <summary>
        /// Native device handle, stored without checks and never released here.
        /// </summary>
        private readonly IntPtr handle;

        public EthernetDevice(IntPtr handle)
        {
            this.handle = handle;
        }

        public uint MonitoringStart(Cc cc, EthernetMonitoringMode mode, bool restartTimestamps)
        {
            return NativeMethods.fcbEthMonitoringStart(handle, cc, mode, restartTimestamps);
        }

        public uint MonitoringStop(Cc cc)
        {
            return NativeMethods.fcbEthMonitoringStop(handle, cc);
        }

        public uint SetCcConfiguration(Cc cc, EthernetCcConfiguration ethernetCcConfiguration)
        {
            //local copy for reverse marshalling.
            EthernetCcConfigurationInternal ethernetCcConfigurationInternal = new EthernetCcConfigurationInternal(ethernetCcConfiguration);
            uint errorCode = NativeMethods.fcbEthSetCcConfiguration(handle, cc, ethernetCcConfigurationInternal);
            // The VLAN block is freed only after the native call has returned, and the pointer is
            // zeroed so the copy no longer refers to released memory.
            if (ethernetCcConfigurationInternal.VLANs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ethernetCcConfigurationInternal.VLANs);
                ethernetCcConfigurationInternal.VLANs = IntPtr.Zero;
            }
            return errorCode;
        }

        public uint SetFilterConfiguration(Cc cc, bool combinedFilter, EthernetFilterConfiguration filterConfiguration, bool reset)
        {
            // The filter is converted to its internal form on each call; nothing is freed
            // afterwards.
            return NativeMethods.fcbEthSetFilterConfiguration(handle, cc, combinedFilter, new EthernetFilterConfigInternal(filterConfiguration), reset);
        }

        public uint Transmit(Cc cc, byte[] rawEthernetFrame)
        {
            // The frame length is passed as a 16-bit count taken from the array.
            return NativeMethods.fcbEthTransmit(handle, cc, rawEthernetFrame, (ushort)rawEthernetFrame.Length);
        }
    }
}
