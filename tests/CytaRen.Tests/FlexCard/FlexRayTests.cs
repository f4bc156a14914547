using System.IO;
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
            return new FRCcConfig { BaudRate = FRBaudRate.FRBaudRate10M, StaticSlot = 40, NumberOfStaticSlots = 60, MacroPerCycle = 5000, Channels = Channel.ChannelAB, WakeupChannel = Channel.ChannelB };
        }

        [Fact]
        public void Cc_settings_are_read_back()
        {
            using var device = new Device(PmcCard);
            var config = new FRCcConfig();
            var timer = new CcTimerCfg();
            TransceiverState stateA = TransceiverState.TransceiverNormal, stateB = TransceiverState.TransceiverSleep;
            uint register = 0, slotStart = 0, dynamicStart = 0;

            Assert.Equal(0u, device.FlexRay.SetCcConfiguration(Cc.Cc2, Configuration()));
            Assert.Equal(0u, device.FlexRay.SetCcTimerConfig(Cc.Cc2, new CcTimerCfg { ContinuousMode = true, CycleCounterFilter = 5, MacrotickOffset = 1000 }, true));
            Assert.Equal(0u, device.FlexRay.SetTransceiverState(Cc.Cc2, TransceiverState.TransceiverSleep, TransceiverState.TransceiverNormal));
            Assert.Equal(0u, device.FlexRay.SetCcRegister(Cc.Cc2, 0x80, 0xCAFE));
            Assert.Equal(0u, device.FlexRay.GetCcConfiguration(Cc.Cc2, ref config));
            Assert.Equal(0u, device.FlexRay.GetCcTimerConfig(Cc.Cc2, ref timer));
            Assert.Equal(0u, device.FlexRay.GetTransceiverState(Cc.Cc2, ref stateA, ref stateB));
            Assert.Equal(0u, device.FlexRay.GetCcRegister(Cc.Cc2, 0x80, ref register));
            Assert.Equal(0u, device.FlexRay.CalculateMacrotickOffset(Cc.Cc2, CyclePos.CyclePosSlotStart, 3, ref slotStart));
            Assert.Equal(0u, device.FlexRay.CalculateMacrotickOffset(Cc.Cc2, CyclePos.CyclePosDynStart, 0, ref dynamicStart));

            Assert.Equal(Configuration(), config);
            Assert.Equal((true, 5u, 1000u), (timer.ContinuousMode, timer.CycleCounterFilter, timer.MacrotickOffset));
            Assert.Equal((TransceiverState.TransceiverSleep, TransceiverState.TransceiverNormal), (stateA, stateB));
            Assert.Equal(0xCAFEu, register);
            Assert.Equal((80u, 2400u), (slotStart, dynamicStart));
        }

        [Fact]
        public void Message_buffers_are_read_back_as_their_kind_until_reset()
        {
            using var device = new Device(PmcCard);
            uint rxId = 0, txId = 0;

            Assert.Equal(0u, device.FlexRay.ConfigureMessageBuffer(Cc.Cc2, ref rxId, new MsgBufCfgRx(Channel.ChannelA, 1) { FrameId = 7 }));
            Assert.Equal(0u, device.FlexRay.ConfigureMessageBuffer(Cc.Cc2, ref txId, new MsgBufCfgTx { FrameId = 8 }));
            Assert.Equal(0u, device.FlexRay.ReconfigureMessageBuffer(Cc.Cc2, txId, new MsgBufCfgTx(Channel.ChannelB, 2) { FrameId = 9 }));
            device.FlexRay.GetMessageBuffer(Cc.Cc2, rxId, out MsgBufCfg rx);
            device.FlexRay.GetMessageBuffer(Cc.Cc2, txId, out MsgBufCfg tx);

            Assert.NotEqual(rxId, txId);
            Assert.Equal((7u, Channel.ChannelA, 1u), (Assert.IsType<MsgBufCfgRx>(rx).FrameId, rx.ChannelFilter, rx.CycleCounterFilter));
            Assert.Equal((9u, Channel.ChannelB, 2u), (Assert.IsType<MsgBufCfgTx>(tx).FrameId, tx.ChannelFilter, tx.CycleCounterFilter));

            Assert.Equal(0u, device.FlexRay.ResetMessageBuffers(Cc.Cc2));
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
            Assert.Equal(0u, device.FlexRay.ConfigureMessageBuffer(Cc.Cc1, ref bufferId, new MsgBufCfgTx(Channel.ChannelA, 0) { FrameId = 21 }));
            Receive(device);

            Assert.Equal(0u, device.FlexRay.MonitoringStart(Cc.Cc1, MonitoringModes.MonitoringNormal, true, false, true, false));
            Assert.Equal(0u, device.FlexRay.GetCcState(Cc.Cc1, ref state));
            Assert.Equal(0u, device.FlexRay.Transmit(Cc.Cc1, bufferId, new ushort[] { 0x0102, 0x0304, 0x0506 }, 3));
            var packet = Receive(device).OfType<FlexRayPacket>().Single();
            device.FlexRay.MonitoringStop(Cc.Cc1);

            Assert.Equal(State.StateNormalActive, state);
            Assert.Equal((21u, 3u, Channel.ChannelA, Cc.Cc1, true), (packet.Id, packet.PayloadLength, packet.Channel, packet.Cc, packet.ValidFrame));
            Assert.Equal(new ushort[] { 0x0102, 0x0304, 0x0506 }, packet.Data);
        }

        [Fact]
        public void Unconfigured_or_missing_cc_and_unreadable_chi_file_give_their_error_text()
        {
            using var device = new Device(UsbCard);
            var chiFile = Path.GetTempFileName();

            Assert.Equal("Communication controller is not configured", ErrorText(device.FlexRay.MonitoringStart(Cc.Cc1, MonitoringModes.MonitoringNormal, false, false, false, false)));
            Assert.Equal("Invalid communication controller", ErrorText(device.FlexRay.SetCcConfiguration(Cc.Cc2, Configuration())));
            Assert.Equal("Configuration file cannot be read", ErrorText(device.FlexRay.SetCcConfigurationChi(Cc.Cc1, chiFile + ".missing")));

            Assert.Equal(0u, device.FlexRay.SetCcConfigurationChi(Cc.Cc1, chiFile));
            Assert.Equal(0u, device.FlexRay.MonitoringStart(Cc.Cc1, MonitoringModes.MonitoringDebug, false, false, false, false));
            device.FlexRay.MonitoringStop(Cc.Cc1);
            File.Delete(chiFile);
        }
    }
}
