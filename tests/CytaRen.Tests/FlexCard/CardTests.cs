/*
 * Checks card-level calls of the card API: card 1's info, the firmware slot reports before and
 * after an image is written and selected, and the error for an unknown card id. WriteSlot writes
 * an image head into a slot through fcBase entry points, bypassing the Device wrapper. It calls
 * them in the order open, start, write, stop, close. The firmware test selects slot 0 again in
 * finally, so its selection does not carry into other tests.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Sytavio.Hardware.FlexCard;
using Xunit;
using static CytaRen.Tests.FlexCard.FlexCardCollection;

namespace CytaRen.Tests.FlexCard
{
    /// <summary>
    /// Enumeration, card info, firmware images and transceivers through the card API on the
    /// driver stand-in's default cards.
    /// </summary>
    [Collection(FlexCardCollection.Name)]
    public class CardTests
    {
        [Fact]
        public void GetInfoFlexCard_copies_the_card_and_its_controller_list()
        {
            using var device = new Device(PmcCard);

            Assert.Equal(0u, device.General.GetInfoFlexCard(out Info info));

            var hardware = info.InfoHardware;
            Assert.Equal(PmcCard, info.FlexCardId);
            Assert.Equal(100001ul, hardware.Serial);
            Assert.Equal(new NumberCC { FlexRay = 2, CAN = 2, FlexRaySelfSync = 1 }, hardware.SupportedCCs);
            Assert.True(hardware.FullCommunicationControllerAccess);
            // The controller list holds one entry for each useable FlexRay and CAN controller.
            Assert.Equal(hardware.UseableCCs.FlexRay, hardware.ListVersionCC.Count(x => x.BusType == BusType.BusTypeFlexRay));
            Assert.Equal(hardware.UseableCCs.CAN, hardware.ListVersionCC.Count(x => x.BusType == BusType.BusTypeCAN));
            // The card's single Ethernet controller is listed at index Cc1.
            Assert.Equal(Cc.Cc1, hardware.ListVersionCC.Single(x => x.BusType == BusType.BusTypeEthernet).CCIndex);
        }

        [Fact]
        public void FWGetImageInfo_reports_factory_written_and_empty_slots_and_FWSelectImage_activates()
        {
            WriteSlot(PmcCard, 8, new uint[] { 2, 5, 1, 7, 2, 4 });
            using var device = new Device(PmcCard);
            FWInfo factory = null, written = null, empty = null, missing = null;

            Assert.Equal(0u, device.Firmware.FWGetImageInfo(0, ref factory));
            Assert.Equal(0u, device.Firmware.FWGetImageInfo(8, ref written));
            Assert.Equal(0u, device.Firmware.FWGetImageInfo(7, ref empty));
            // Slot 9 is past the card's 8 slots, so the call must fail.
            Assert.NotEqual(0u, device.Firmware.FWGetImageInfo(9, ref missing));

            Assert.Equal(new VersionNumber { Major = 1 }, factory.FwVersion);
            Assert.Equal(new VersionNumber { Major = 2, Minor = 5, Update = 1, Release = 7 }, written.FwVersion);
            Assert.Equal(new NumberCC { FlexRay = 2, CAN = 4 }, written.NumberOfCCs);
            Assert.False(written.IsActive);
            // An empty slot reports a major version of 255.
            Assert.Equal(255, empty.FwVersion.Major);

            try
            {
                Assert.Equal(0u, device.Firmware.FWSelectImage(8));
                device.Firmware.FWGetImageInfo(8, ref written);
                device.General.GetInfoFlexCard(out Info info);
                Assert.True(written.IsActive);
                // After selection, the card reports the slot's firmware version as its own.
                Assert.Equal(written.FwVersion, info.InfoHardware.VersionFirmware);
                // Slot 7 was left empty, so it cannot be selected.
                Assert.Equal("Firmware image slot is empty", ErrorText(device.Firmware.FWSelectImage(7)));
            }
            finally
            {
                device.Firmware.FWSelectImage(0);
            }
        }

        [Fact]
        public void Opening_an_unknown_card_throws_with_the_error_text()
        {
            var error = Assert.Throws<ArgumentException>(() => new Device(99));

            Assert.Equal("No card with this id", error.Message);
        }

        /// <summary>Writes an image into a slot the way the firmware flasher of the device core does.</summary>
        private static void WriteSlot(uint card, uint slot, uint[] head)
        {
            // The head is padded with zeros to a 16-word block before it is written.
            var block = new uint[16];
            head.CopyTo(block, 0);
            Assert.Equal(0u, fcbOpenInternal(out IntPtr handle, card, 0x20000000));
            try
            {
                // Start, write at address 0, then stop make up one reconfigure sequence; the close
                // in finally runs even if an assert fails.
                Assert.Equal(0u, fcbReconfigureStartV2(handle, slot));
                Assert.Equal(0u, fcbReconfigureWriteV2(handle, 0, block, slot));
                Assert.Equal(0u, fcbReconfigureStop(handle));
            }
            finally
            {
                fcbClose(handle);
            }
        }

        /// <summary>
        /// Each of these native fcBase entry points returns 0 on success, which is what the asserts
        /// expect.
        /// </summary>
        [DllImport("fcBase")]
        private static extern uint fcbOpenInternal(out IntPtr handle, uint id, uint code);

        [DllImport("fcBase")]
        private static extern uint fcbReconfigureStartV2(IntPtr handle, uint index);

        [DllImport("fcBase")]
        private static extern uint fcbReconfigureWriteV2(IntPtr handle, uint address, uint[] data, uint index);

        [DllImport("fcBase")]
        private static extern uint fcbReconfigureStop(IntPtr handle);

        [DllImport("fcBase")]
        private static extern uint fcbClose(IntPtr handle);
    }
}
