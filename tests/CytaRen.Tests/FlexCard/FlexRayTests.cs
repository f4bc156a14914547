/*
 * Checks FlexRay calls on card 1. Message buffers keep their kind and filters through a
 * reconfigure until ResetMessageBuffers clears them. A frame sent from a buffer of a monitored
 * controller returns from Receive as one FlexRay packet. Configuration provides the controller
 * setup that the transmit test applies before monitoring.
 */
using System.Linq;
using Sytavio.Hardware.FlexCard;
using Xunit;
using static CytaRen.Tests.FlexCard.FlexCardCollection;

namespace CytaRen.Tests.FlexCard
{
    /// <summary>
    /// FlexRay calls of the card API on the driver stand-in (card 1 has FlexRay Cc1 and Cc2,
    /// card 2 only Cc1).
    /// </summary>
    [Collection(FlexCardCollection.Name)]
    public class FlexRayTests
    {
        private static FRCcConfig Configuration()
        {
            // 10 Mbit/s on channels A and B with wakeup on B; the static slot and cycle values are
            // passed as given.
            return new FRCcConfig { BaudRate = FRBaudRate.FRBaudRate10M, StaticSlot = 40, NumberOfStaticSlots = 60, MacroPerCycle = 5000, Channels = Channel.ChannelAB, WakeupChannel = Channel.ChannelB };
        }

        [Fact]
        public void Message_buffers_are_read_back_as_their_kind_until_reset()
        {
            using var device = new Device(PmcCard);
            // ConfigureMessageBuffer fills these ids through ref.
            uint rxId = 0, txId = 0;

            Assert.Equal(0u, device.FlexRay.ConfigureMessageBuffer(Cc.Cc2, ref rxId, new MsgBufCfgRx(Channel.ChannelA, 1) { FrameId = 7 }));
            Assert.Equal(0u, device.FlexRay.ConfigureMessageBuffer(Cc.Cc2, ref txId, new MsgBufCfgTx { FrameId = 8 }));
            // Reconfiguring keeps txId but replaces frame id 8 with 9 and sets the channel B and
            // cycle 2 filters.
            Assert.Equal(0u, device.FlexRay.ReconfigureMessageBuffer(Cc.Cc2, txId, new MsgBufCfgTx(Channel.ChannelB, 2) { FrameId = 9 }));
            device.FlexRay.GetMessageBuffer(Cc.Cc2, rxId, out MsgBufCfg rx);
            device.FlexRay.GetMessageBuffer(Cc.Cc2, txId, out MsgBufCfg tx);

            Assert.NotEqual(rxId, txId);
            Assert.Equal((7u, Channel.ChannelA, 1u), (Assert.IsType<MsgBufCfgRx>(rx).FrameId, rx.ChannelFilter, rx.CycleCounterFilter));
            Assert.Equal((9u, Channel.ChannelB, 2u), (Assert.IsType<MsgBufCfgTx>(tx).FrameId, tx.ChannelFilter, tx.CycleCounterFilter));

            Assert.Equal(0u, device.FlexRay.ResetMessageBuffers(Cc.Cc2));
            // After the reset the old id is no longer valid, and the out value is null.
            Assert.Equal("Invalid message buffer", ErrorText(device.FlexRay.GetMessageBuffer(Cc.Cc2, txId, out tx)));
            Assert.Null(tx);
        }

        [Fact]
        public void Frame_transmitted_on_a_monitored_cc_is_received_as_FlexRay_packet()
        {
            using var device = new Device(PmcCard);
            uint bufferId = 0;
            var state = State.StateUnknown;
            Assert.Equal(0u, device.FlexRay.SetCcConfiguration(Cc.Cc1, Configuration()));
            // Channel A, cycle filter 0 and frame id 21; the received packet must carry the same
            // id and channel.
            Assert.Equal(0u, device.FlexRay.ConfigureMessageBuffer(Cc.Cc1, ref bufferId, new MsgBufCfgTx(Channel.ChannelA, 0) { FrameId = 21 }));
            // Drains pending packets so that Single below sees only this frame.
            Receive(device);

            Assert.Equal(0u, device.FlexRay.MonitoringStart(Cc.Cc1, MonitoringModes.MonitoringNormal, true, false, true, false));
            Assert.Equal(0u, device.FlexRay.GetCcState(Cc.Cc1, ref state));
            // 3 is the payload length in 16-bit words, one for each value sent.
            Assert.Equal(0u, device.FlexRay.Transmit(Cc.Cc1, bufferId, new ushort[] { 0x0102, 0x0304, 0x0506 }, 3));
            var packet = Receive(device).OfType<FlexRayPacket>().Single();
            device.FlexRay.MonitoringStop(Cc.Cc1);

            // The state was read right after monitoring started and must be normal active.
            Assert.Equal(State.StateNormalActive, state);
            Assert.Equal((21u, 3u, Channel.ChannelA, Cc.Cc1, true), (packet.Id, packet.PayloadLength, packet.Channel, packet.Cc, packet.ValidFrame));
            Assert.Equal(new ushort[] { 0x0102, 0x0304, 0x0506 }, packet.Data);
        }
    }
}
