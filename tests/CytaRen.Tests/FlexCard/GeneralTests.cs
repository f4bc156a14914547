/*
 * Checks card-wide calls: the timestamp after a reset on card 2, termination read back both by bus
 * channel and by controller on card 1, and the self-sync buffer on card 1 against card 2, which
 * has none.
 */
using Sytavio.Hardware.FlexCard;
using Xunit;
using static CytaRen.Tests.FlexCard.FlexCardCollection;

namespace CytaRen.Tests.FlexCard
{
    /// <summary>
    /// Card-wide calls of the card API (IGeneral, ITermination, ISelfSync) on the driver stand-in.
    /// </summary>
    [Collection(FlexCardCollection.Name)]
    public class GeneralTests
    {
        [Fact]
        public void Timestamp_counts_from_the_last_reset()
        {
            using var device = new Device(UsbCard);
            ulong timeStamp = 0, performanceCounter = 0;

            // Resetting first keeps the timestamp small; the bound of 1,000,000,000 leaves room
            // for time passing between the two calls.
            Assert.Equal(0u, device.General.ResetTimestamp());
            Assert.Equal(0u, device.General.GetTimestamp(ref timeStamp, ref performanceCounter));

            Assert.InRange(timeStamp, 0ul, 1_000_000_000ul);
            // The performance counter must stay above the freshly reset timestamp.
            Assert.True(performanceCounter > timeStamp);
        }

        [Fact]
        public void Termination_is_read_back_by_bus_channel_and_by_cc()
        {
            using var device = new Device(PmcCard);
            bool byChannel = false, byCc = false;

            // The two setters address termination differently: by bus channel 2 for CAN, and by
            // FlexRay controller Cc2 on channel B.
            Assert.Equal(0u, device.Termination.SetBusTermination(BusChannel.BusChannel2, BusType.BusTypeCAN, true));
            Assert.Equal(0u, device.Termination.SetBusTerminationCc(BusType.BusTypeFlexRay, Cc.Cc2, Channel.ChannelB, true));
            Assert.Equal(0u, device.Termination.GetBusTermination(BusChannel.BusChannel2, BusType.BusTypeCAN, ref byChannel));
            Assert.Equal(0u, device.Termination.GetBusTerminationCc(BusType.BusTypeFlexRay, Cc.Cc2, Channel.ChannelB, ref byCc));

            Assert.True(byChannel);
            Assert.True(byCc);
        }

        [Fact]
        public void Self_sync_buffer_is_read_back_and_a_card_without_one_gives_the_error_text()
        {
            using var device = new Device(PmcCard);
            using var usb = new Device(UsbCard);
            uint bufferId = 0;
            MsgBufCfg cfg = null;

            // Channel AB, cycle filter 3 and frame id 9 are all checked after the read-back.
            Assert.Equal(0u, device.SelfSync.ConfigureMessageBuffer(ref bufferId, new MsgBufCfgTx(Channel.ChannelAB, 3) { FrameId = 9 }));
            Assert.Equal(0u, device.SelfSync.GetCcMessageBuffer(bufferId, ref cfg));
            // Sends two words from the buffer; only the return code is checked.
            Assert.Equal(0u, device.SelfSync.Transmit(bufferId, new ushort[] { 1, 2 }, 2));

            var tx = Assert.IsType<MsgBufCfgTx>(cfg);
            Assert.Equal((9u, Channel.ChannelAB, 3u), (tx.FrameId, tx.ChannelFilter, tx.CycleCounterFilter));
            // Card 2 has no self-sync controller, so even a reset of its buffers is rejected.
            Assert.Equal("Invalid communication controller", ErrorText(usb.SelfSync.ResetCcMessageBuffer()));
        }
    }
}
