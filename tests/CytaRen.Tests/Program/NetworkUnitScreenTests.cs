/*
 * Drives the network unit's screen, which appears only after ScanLoopback adds the unit's address
 * through Configure Scan. The tests write a licence, flash images through LoadImage and check what
 * the fixture's unit received. Changes to the shared unit, its device type and its running state,
 * are undone in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using Avalonia.Headless.XUnit;
using CytaRen.Core;
using CytaRen.Tests.Core;
using CytaRen.Views;
using Xunit;
using static CytaRen.Tests.Program.ProgramHost;
using static CytaRen.Tests.Program.UnitScreens;

namespace CytaRen.Tests.Program
{
    /// <summary>
    /// The unit screen of the network unit stand-in, found through Configure Scan.
    /// </summary>
    [Collection(HwComCollection.Name)]
    public class NetworkUnitScreenTests
    {
        private readonly NetworkUnitFixture unit;

        public NetworkUnitScreenTests(NetworkUnitFixture unit)
        {
            this.unit = unit;
        }

        [AvaloniaFact]
        public void LoadedLicenceIsWrittenAndReadBack()
        {
            var window = StartMainWindow();
            ScanLoopback(window);
            // Open returns only once the unit's current licence has been read.
            var screen = Open(window, unit.Unit.SerialNumber);
            var original = screen.ViewModel!.CurrentLicense;

            // The file is made for the unit's own type and serial, with its key encoded, so
            // loading accepts it.
            PickFile(screen.ViewModel, LicenseFile(unit.Unit.DeviceType, unit.Unit.SerialNumber, x =>
            {
                x.FirmwareOptions.Gateway = true;
                x.BusOptions.CANFD = true;
            }));
            Click(ButtonNamed(screen, "Load licence"));
            Click(ButtonNamed(screen, "Write licence"));
            // Same end condition as on the card: a new CurrentLicense object with input unblocked.
            WaitFor(() => !screen.ViewModel.BlockInput && screen.ViewModel.CurrentLicense != original);

            Assert.True(screen.ViewModel.CurrentLicense!.FirmwareOptions.Gateway);
            var texts = Texts(screen);
            Assert.Contains("Gateway", texts);
            // The bus option is listed on screen as "CANFD-IF".
            Assert.Contains("CANFD-IF", texts);
        }

        [AvaloniaFact]
        public void FpgaImageOnAnInComputerUnitShowsThePowerCycleNotice()
        {
            var type = unit.Unit.DeviceType;
            // The fixture is shared by the whole collection, so the type is put back in finally.
            unit.Unit.DeviceType = (ushort)FL3xType.Type14_Pro;
            try
            {
                var window = StartMainWindow();
                // The .fpga extension makes the screen target fpga.
                var firmware = LoadImage(window, "unit.fpga");
                Assert.Contains("Target: fpga", Texts(firmware));
                Click(ButtonNamed(firmware, "Write firmware"));

                Assert.Contains("complete computer power cycle", ConfirmMessageBox(window, "FPGA Firmware update"));
                WaitFor(() => Notifications(window).Any(x => x.Contains("Image was successfully flashed.")));
                // The unit stored the four bytes LoadImage wrote under the fpga target.
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, unit.Unit.Images["fpga"]);
            }
            finally
            {
                unit.Unit.DeviceType = type;
            }
        }

        [AvaloniaFact]
        public void FlashToAUnitThatNoLongerAnswersKeepsTheFileAndTellsNoSuccess()
        {
            var window = StartMainWindow();
            var firmware = LoadImage(window, "unit.s19");

            // Stays null until WriteFirmwareToHardware reports, so the wait below can tell a false
            // result from none at all.
            bool? flashed = null;
            firmware.ViewModel!.WriteFirmwareToHardware.Subscribe(x => flashed = x);

            // The stopped unit no longer answers, so the write has to fail. It is started again
            // even if the wait times out.
            unit.Unit.Stop();
            try
            {
                Click(ButtonNamed(firmware, "Write firmware"));
                WaitFor(() => flashed != null);
            }
            finally
            {
                unit.Unit.Start();
            }

            Assert.False(flashed);
            Assert.DoesNotContain(Notifications(window), x => x.Contains("Image was successfully flashed."));
            // The picked file and its target stay set after the failure.
            Assert.Equal((Path.Combine(Path.GetTempPath(), "unit.s19"), "firmware"), (firmware.ViewModel.Filename, firmware.ViewModel.Location));
        }

        /// <summary>
        /// Scans for the unit, opens its screen and loads a 4-byte image file of the given name in its firmware view.
        /// </summary>
        private FlexDeviceFirmwareUpdateView LoadImage(MainWindow window, string fileName)
        {
            ScanLoopback(window);
            var firmware = View<FlexDeviceFirmwareUpdateView>(Open(window, unit.Unit.SerialNumber));
            var image = Path.Combine(Path.GetTempPath(), fileName);
            // A fixed name in the temp folder, so callers can rebuild the path, as the flash
            // failure test does.
            File.WriteAllBytes(image, new byte[] { 1, 2, 3, 4 });
            PickFile(firmware.ViewModel!, image);
            // The first link-styled button loads the picked file.
            Click(Find<Avalonia.Controls.Button>(firmware).First(x => x.Classes.Contains("LinkButton")));
            return firmware;
        }
    }
}
