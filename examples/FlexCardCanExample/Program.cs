/*
 * Finds the first enumerated card whose hardware reports a real device id, opens it, configures
 * CAN controller Cc1 from a bit time set only by its 500 kbit/s baud rate, loads Tx buffer 0,
 * starts monitoring, sends one 8-byte frame and prints the packets from one Receive call. Each
 * driver call returns a uint error code, which Check turns into an exception carrying the driver's
 * text. The calls run in the order configuration, buffer setup, monitoring start, transmit,
 * receive, and monitoring is stopped before the device is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.Hardware.FlexCard;

namespace FlexCardCanExample
{
    /// <summary>
    /// Opens the first card, configures CAN controller Cc1 for 500 kbit/s, starts monitoring,
    /// sends one frame through a Tx buffer and prints the packets that Receive returns.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            var infos = new List<Info>();
            Device.EnumerateDevices(infos, true);
            // Entries that report NoDevice are skipped; if none is left, Main returns 1.
            var card = infos.FirstOrDefault(x => x.InfoHardware.DeviceId != FlexCardDeviceId.NoDevice);
            if (card == null)
            {
                Console.WriteLine("No card found.");
                return 1;
            }
            Console.WriteLine($"Card {card.FlexCardId}: {card.InfoHardware.DeviceId}, serial {card.InfoHardware.Serial}");

            using var device = new Device(card.FlexCardId);
            var bitTime = new CANCcBitTime { SampleBaudRate = CanFdSampleBaudRate.BR500 };
            var frame = new CANBufCfgTx { Id = 0x123, DLC = 8 };

            // The prescaler, jump width and both time segments are read back from the bit-time
            // object, which was given only a baud rate.
            Check(device.CAN.SetCcConfiguration(Cc.Cc1, new CANCcConfig(bitTime.BaudRatePrescaler, bitTime.SynchronizationJumpWidth, bitTime.TimeSegment1, bitTime.TimeSegment2, true)), "SetCcConfiguration");
            Check(device.CAN.SetMessageBuffer(Cc.Cc1, 0, frame, false), "SetMessageBuffer");
            Check(device.CAN.MonitoringStart(Cc.Cc1, true, CANMonitoringMode.CANMonitoringModeHardwareTimeStamp), "MonitoringStart");
            // Eight data bytes, matching the DLC of 8 set on buffer 0.
            Check(device.CAN.Transmit(Cc.Cc1, 0, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 1, 2, 3, 4 }, true, false), "Transmit");

            var packets = new List<PacketBase>();
            Check(device.General.Receive(ref packets), "Receive");
            foreach (var packet in packets)
            {
                if (packet is CANPacket can)
                {
                    // Math.Min caps the printed bytes at 8, so a DLC of 12 prints only the first
                    // eight data bytes and a DLC of 3 prints three.
                    Console.WriteLine($"{can.Type} {can.Cc} id 0x{can.Id:X} dlc {can.DLC} data {BitConverter.ToString(can.Data, 0, (int)Math.Min(can.DLC, 8))} at {can.TimeStamp} ns");
                }
                else
                {
                    Console.WriteLine($"{packet.Type} at {packet.TimeStamp} ns");
                }
            }

            // Runs before the using declaration disposes the device at the end of Main.
            device.CAN.MonitoringStop(Cc.Cc1);
            return 0;
        }

        /// <summary>
        /// Any nonzero code counts as failure; the exception ends Main, so the later calls,
        /// including MonitoringStop, are skipped.
        /// </summary>
        private static void Check(uint error, string call)
        {
            if (error != 0)
            {
                Device.GetErrorText(error, out string text);
                throw new InvalidOperationException($"{call} failed: {text}");
            }
        }
    }
}
