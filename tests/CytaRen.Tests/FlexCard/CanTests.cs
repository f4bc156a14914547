/*
 * Checks the card API's CAN and CAN FD calls on card 1. It covers buffer and Tx FIFO settings read
 * back as written, frames sent while a controller is monitored coming back from Receive as
 * packets, and bad buffer or controller numbers mapping to their error texts. Each test opens and
 * disposes its own Device. The tests that receive packets first drain anything pending, so only
 * their own frames are counted.
 */
using System;
using System.Linq;
using Sytavio.Hardware.FlexCard;
using Xunit;
using static CytaRen.Tests.FlexCard.FlexCardCollection;

namespace CytaRen.Tests.FlexCard
{
    /// <summary>
    /// CAN and CAN FD calls of the card API on the driver stand-in (card 1 has CAN Cc1 and Cc2).
    /// </summary>
    [Collection(FlexCardCollection.Name)]
    public class CanTests
    {
        [Fact]
        public void Message_buffers_and_tx_fifo_are_read_back_with_ids_data_and_flags()
        {
            using var device = new Device(PmcCard);
            // Data holds 8 bytes while DLC is 3; the read-back compares the whole array, trailing
            // 9 included.
            var tx = new CANBufCfgTx { Id = 0x1ABCDEF, DLC = 3, EnableIDExtended = true, EnableTxAcknowledge = true, Data = new byte[] { 1, 2, 3, 0, 0, 0, 0, 9 } };
            var rx = new CANBufCfgRx { Id = 0x100, MaskId = 0x700, EnableMask = true };
            var remoteTx = new CANBufCfgRemoteTx { Id = 0x55, DLC = 8, EnableAutoResponse = true, NewData = true };

            // Buffers 1 to 3 each get a different kind, so GetMessageBuffer must hand back the
            // matching subclass for each one.
            Assert.Equal(0u, device.CAN.SetMessageBuffer(Cc.Cc2, 1, tx, false));
            Assert.Equal(0u, device.CAN.SetMessageBuffer(Cc.Cc2, 2, rx, false));
            Assert.Equal(0u, device.CAN.SetMessageBuffer(Cc.Cc2, 3, remoteTx, false));
            Assert.Equal(0u, device.CAN.SetTxFifoConfiguration(Cc.Cc2, new CANTxFifoConfig { BufferNumber = 20, TimerInterval = 50, EnableTxAcknowledge = true }));
            device.CAN.GetMessageBuffer(Cc.Cc2, 1, out CANBufCfg txBack);
            device.CAN.GetMessageBuffer(Cc.Cc2, 2, out CANBufCfg rxBack);
            device.CAN.GetMessageBuffer(Cc.Cc2, 3, out CANBufCfg remoteTxBack);
            device.CAN.GetTxFifoConfiguration(Cc.Cc2, out CANTxFifoConfig fifo);

            var t = Assert.IsType<CANBufCfgTx>(txBack);
            // EnableTxRequest was never set and must read back false.
            Assert.Equal((0x1ABCDEFu, 3u, true, true, false), (t.Id, t.DLC, t.EnableIDExtended, t.EnableTxAcknowledge, t.EnableTxRequest));
            Assert.Equal(tx.Data, t.Data);
            var r = Assert.IsType<CANBufCfgRx>(rxBack);
            Assert.Equal((0x100u, 0x700u, false, true), (r.Id, r.MaskId, r.EnableIDExtended, r.EnableMask));
            var remote = Assert.IsType<CANBufCfgRemoteTx>(remoteTxBack);
            Assert.Equal((0x55u, 8u, true, true), (remote.Id, remote.DLC, remote.EnableAutoResponse, remote.NewData));
            // EnableRetransmission was never set and reads back false; the other three FIFO values
            // come back as written.
            Assert.Equal((20u, 50u, false, true), (fifo.BufferNumber, fifo.TimerInterval, fifo.EnableRetransmission, fifo.EnableTxAcknowledge));
        }

        [Fact]
        public void Frames_sent_on_a_monitored_cc_are_received_as_CAN_packets()
        {
            using var device = new Device(PmcCard);
            var bitTime = new CANCcBitTime { SampleBaudRate = CanFdSampleBaudRate.BR500 };
            // The 500 kbit/s bit-time object supplies the prescaler, jump width and both segments
            // for the controller configuration.
            Assert.Equal(0u, device.CAN.SetCcConfiguration(Cc.Cc1, new CANCcConfig(bitTime.BaudRatePrescaler, bitTime.SynchronizationJumpWidth, bitTime.TimeSegment1, bitTime.TimeSegment2, true)));
            Assert.Equal(0u, device.CAN.SetMessageBuffer(Cc.Cc1, 4, new CANBufCfgTx { Id = 0x123, DLC = 4 }, false));
            // Drains packets left by earlier tests, so the Receive after the sends holds only this
            // test's frames.
            Receive(device);

            Assert.Equal(0u, device.CAN.MonitoringStart(Cc.Cc1, true, CANMonitoringMode.CANMonitoringModeHardwareTimeStamp));
            device.CAN.GetCcState(Cc.Cc1, out CANCcState state);
            // Sends on buffer 4, which was set above to id 0x123 with DLC 4.
            Assert.Equal(0u, device.CAN.Transmit(Cc.Cc1, 4, new byte[] { 1, 2, 3, 4 }, true, false));
            // A FIFO frame whose id is above the 11-bit range, with a single data byte; it must
            // arrive flagged as extended.
            Assert.Equal(0u, device.CAN.TxFifoTransmit(Cc.Cc1, 0x1FFFFFF, true, new byte[] { 0xEE }, 1));
            var packets = Receive(device).OfType<CANPacket>().ToList();
            device.CAN.MonitoringStop(Cc.Cc1);

            Assert.Equal(CANCcState.CANCcStateErrorActive, state);
            Assert.Equal(2, packets.Count);
            Assert.Equal((0x123u, false, 4u, 4u, Cc.Cc1), (packets[0].Id, packets[0].ExtendedId, packets[0].BufferNumber, packets[0].DLC, packets[0].Cc));
            // The data comes back padded with zeros to 8 bytes even though DLC is 4.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 0, 0, 0 }, packets[0].Data);
            Assert.Equal((0x1FFFFFFu, true, 1u, (byte)0xEE), (packets[1].Id, packets[1].ExtendedId, packets[1].DLC, packets[1].Data[0]));
        }

        [Fact]
        public void CAN_FD_frame_is_received_as_CANFD_packet_with_its_length_and_bit_rate_switch()
        {
            using var device = new Device(PmcCard);
            var data = Enumerable.Range(1, 12).Select(x => (byte)x).ToArray();
            Assert.Equal(0u, device.CANFD.SetCcConfiguration(Cc.Cc2, new CANFDCcConfig()));
            Assert.Equal(0u, device.CANFD.SetFilterConfiguration(Cc.Cc2, 0x10, false, true, true));
            Assert.Equal(0u, device.CAN.MonitoringStart(Cc.Cc2, false, CANMonitoringMode.CANMonitoringModeSoftwareTimeStamp));
            // Drains pending packets so that Single below sees only this frame.
            Receive(device);

            var frame = new CANFDTxFrame { ID = 0x10, DLC = 12, EnableCanFdFormat = true, EnableCanFdBitrateSwitch = true };
            Array.Copy(data, frame.Data, data.Length);
            Assert.Equal(0u, device.CANFD.Transmit(Cc.Cc2, frame));
            var packet = Receive(device).OfType<CANFDPacket>().Single();
            device.CAN.MonitoringStop(Cc.Cc2);

            // DLC 9 is the CAN FD code for 12 data bytes, while Data still carries all 12.
            Assert.Equal((0x10u, 9u, true, true, Cc.Cc2), (packet.Id, packet.DLC, packet.FdFormat, packet.BitRateSwitch, packet.Cc));
            Assert.Equal(data, packet.Data);
        }

        [Fact]
        public void Unset_buffer_or_missing_cc_gives_its_error_text()
        {
            using var device = new Device(PmcCard);

            // Buffer 60 was never configured on Cc1.
            Assert.Equal("Invalid message buffer", ErrorText(device.CAN.Transmit(Cc.Cc1, 60, new byte[8], true, false)));
            // A raw Cc value of 2 is rejected as a controller.
            Assert.Equal("Invalid communication controller", ErrorText(device.CAN.MonitoringStart((Cc)2, false, CANMonitoringMode.CANMonitoringModeHardwareTimeStamp)));
            Assert.Equal("Invalid message buffer", ErrorText(device.CAN.GetMessageBuffer(Cc.Cc1, 60, out CANBufCfg unset)));
        }
    }
}
