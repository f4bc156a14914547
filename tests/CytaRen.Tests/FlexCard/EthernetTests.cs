/*
 * Checks that an Ethernet frame sent on card 1's controller CcA while it is monitored comes back
 * from Receive as one Ethernet packet with the same bytes. It also checks that a second send after
 * monitoring stops yields nothing.
 */
using System.Linq;
using System.Net.NetworkInformation;
using Sytavio.Hardware.FlexCard;
using Xunit;
using static CytaRen.Tests.FlexCard.FlexCardCollection;

namespace CytaRen.Tests.FlexCard
{
    /// <summary>
    /// Ethernet calls of the card API on the driver stand-in (card 1 has one BroadR-Reach
    /// transceiver, so Ethernet CcA only).
    /// </summary>
    [Collection(FlexCardCollection.Name)]
    public class EthernetTests
    {
        [Fact]
        public void Frame_sent_on_a_monitored_cc_is_received_as_Ethernet_packet()
        {
            using var device = new Device(PmcCard);
            var frame = Enumerable.Range(0, 60).Select(x => (byte)x).ToArray();
            var configuration = new EthernetCcConfiguration { Mode = EthernetMode.Mode100BaseT1Master, PhysicalAddress = PhysicalAddress.Parse("02-00-00-00-00-01"), VLANsTags = new short[] { 10, 20 } };
            Assert.Equal(0u, device.Ethernet.SetCcConfiguration(Cc.CcA, configuration));
            Assert.Equal(0u, device.Ethernet.SetFilterConfiguration(Cc.CcA, false, new EthernetFilterConfiguration { EtherType = 0x88B5 }, true));
            // Drains pending packets so that Single below sees only this frame.
            Receive(device);

            Assert.Equal(0u, device.Ethernet.MonitoringStart(Cc.CcA, EthernetMonitoringMode.Passive, false));
            Assert.Equal(0u, device.Ethernet.Transmit(Cc.CcA, frame));
            var packet = Receive(device).OfType<EthernetPacket>().Single();
            Assert.Equal(0u, device.Ethernet.MonitoringStop(Cc.CcA));
            // This frame is sent after MonitoringStop, so the final Receive must come back empty.
            Assert.Equal(0u, device.Ethernet.Transmit(Cc.CcA, frame));

            // The payload length is 60, the frame's own length, with no padding added.
            Assert.Equal((60u, Cc.CcA), (packet.PayloadLength, packet.Cc));
            Assert.Equal(frame, packet.Data);
            Assert.Empty(Receive(device));
        }
    }
}
