/*
 * Drives the card's unit screen through the running main window. Each test starts the window
 * through ProgramHost and picks the card by serial with UnitScreens.Open. It then presses buttons
 * and answers file dialogs and message boxes as a user would. Licence files are built with
 * UnitScreens.LicenseFile. The two tests that change the card undo it in finally blocks through a
 * separate DeviceManager, so later tests in the collection find the card's earlier licence and
 * image.
 */
using System;
using System.IO;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using CytaRen.Core;
using CytaRen.Tests.Core;
using CytaRen.Tests.FlexCard;
using CytaRen.ViewModels;
using CytaRen.Views;
using GarveRen.Core;
using GarveRen.Core.LicenseFile;
using Xunit;
using static CytaRen.Tests.Program.ProgramHost;
using static CytaRen.Tests.Program.UnitScreens;

namespace CytaRen.Tests.Program
{
    /// <summary>
    /// The unit screen of a card (the PMC II stand-in card, serial 100001); these change its licence
    /// and slots, so they run with the card API's tests and put them back.
    /// </summary>
    [Collection(FlexCardCollection.Name)]
    public class CardScreenTests
    {
        /// <summary>
        /// Serial under which the card appears in the device list; Open and the save and load
        /// checks compare against it.
        /// </summary>
        private const ulong Serial = 100001;

        [AvaloniaFact]
        public void SaveWritesTheLicenceWithTheSerialAndNoKeys()
        {
            var screen = Open(StartMainWindow(), Serial);
            // A fresh file name in the temp folder, so no file left by an earlier run can satisfy
            // the wait below.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");
            // The handler answers the save dialog with the path, so no real dialog opens; it has
            // to be registered before the click.
            screen.ViewModel!.ShowSaveFileDialog.RegisterHandler(x => x.SetOutput(path));

            Click(ButtonNamed(screen, "Save licence"));
            // Saving finishes asynchronously; WaitFor keeps running UI jobs until the file
            // appears.
            WaitFor(() => File.Exists(path));

            var saved = new ReaderWriter(Factory).Read(File.OpenRead(path))!;
            Assert.Equal(Serial, saved.SerialNumber);
            // All four key words read as zero: the saved file carries the serial and options but
            // no keys. The CAN count 2 comes from the card's current licence.
            Assert.Equal(new ulong[4], saved.Key);
            Assert.Equal(2u, saved.CommunicationControllerOptions.CAN);
        }

        [AvaloniaFact]
        public void LoadingAFileOfAnotherSerialNoKeysOrBrokenNotifiesAndLoadsNothing()
        {
            var window = StartMainWindow();
            var screen = Open(window, Serial);
            var broken = Path.GetTempFileName();
            // An unterminated opening tag, so the file cannot be parsed.
            File.WriteAllText(broken, "<TelvilinElectronicsLicenseFile");

            // Three rejected files on the same screen: another serial, keys left as Create made
            // them because encoding is skipped, and the broken file. Each must raise its own
            // notification and leave NewLicenseModel null.
            foreach (var (file, message) in new[]
                     {
                         (LicenseFile(9, 100002, x => x.CommunicationControllerOptions.CAN = 1), "Serial numbers are not identical."),
                         (LicenseFile(9, Serial, x => x.CommunicationControllerOptions.CAN = 1, encode: false), "Invalid license keys."),
                         (broken, "Failed to load file " + broken)
                     })
            {
                PickFile(screen.ViewModel!, file);
                Click(ButtonNamed(screen, "Load licence"));
                // Notifications read as "Title: Message", so the expected message is matched with
                // Contains.
                WaitFor(() => Notifications(window).Any(x => x.Contains(message)));
                Assert.Null(screen.ViewModel!.NewLicenseModel);
            }
        }

        [AvaloniaFact]
        public void LoadedLicenceIsWrittenAndReadBack()
        {
            var window = StartMainWindow();
            var screen = Open(window, Serial);
            // Kept so the finally block can write it back after the test changes the card.
            var original = screen.ViewModel!.CurrentLicense!;
            try
            {
                PickFile(screen.ViewModel, LicenseFile(9, Serial, x =>
                {
                    x.CommunicationControllerOptions.FlexRay = 1;
                    x.CommunicationControllerOptions.CAN = 1;
                }));
                Click(ButtonNamed(screen, "Load licence"));
                Assert.NotNull(screen.ViewModel.NewLicenseModel);

                Click(ButtonNamed(screen, "Write licence"));
                // The view model sets a new CurrentLicense object once the card is read back. A
                // reference change together with BlockInput cleared therefore marks the end of the
                // write.
                WaitFor(() => !screen.ViewModel.BlockInput && screen.ViewModel.CurrentLicense != original);

                Assert.Equal(1u, screen.ViewModel.CurrentLicense!.CommunicationControllerOptions.CAN);
                Assert.Contains("FlexRay: 1, CAN: 1", Texts(screen));
            }
            finally
            {
                // The key words are encoded again from the kept model's serial and options before
                // SetLicense writes it back to the card.
                new LicenseKeyEncoder(null).Encode(original, false);
                new DeviceManager(new LicenseKeyEncoder(null), Factory).SetLicense(screen.ViewModel.DeviceInfo, original).Wait();
            }
        }

        [AvaloniaFact]
        public void FlashedImageIsActivatedAndShownInItsSlot()
        {
            var window = StartMainWindow();
            var screen = Open(window, Serial);
            var firmware = View<FlexCardFirmwareUpdateView>(screen);
            var fwf = Path.GetTempFileName();
            using (var file = File.Create(fwf))
                CardManagerTests.FwfFile((9, "PMC II image", new[] { 3, 1, 4, 1, 2, 2 }, 128)).CopyTo(file);
            try
            {
                PickFile(firmware.ViewModel!, fwf);
                // The first link-styled button loads the picked file.
                Click(Find<Button>(firmware).First(x => x.Classes.Contains("LinkButton")));
                // Two lists appear once the file is read: its images and the card's slots.
                WaitFor(() => Find<ListBox>(firmware).Count() == 2);
                var images = Find<ListBox>(firmware).Single(x => x.ItemsSource == firmware.ViewModel!.FwfImageInfos);
                images.SelectedItem = images.Items.Cast<FwfImageInfo>().Single();
                var slots = Find<ListBox>(firmware).Single(x => x != images);
                slots.SelectedItem = slots.Items.Cast<FlexCardFirmwareSlot>().Single(x => x.SlotId == 5);

                Click(ButtonNamed(firmware, "Update slot #5"));
                // Two boxes follow each other, a confirmation and then the result. Their titles
                // differ only in case, and ConfirmMessageBox matches the title exactly.
                ConfirmMessageBox(window, "FlexCard Firmware Update");
                Assert.Contains("slot 5 successfully completed", ConfirmMessageBox(window, "FlexCard Firmware update"));

                // The slot list is looked up and slot 5 selected again after the update instead of
                // reusing the earlier reference.
                slots = Find<ListBox>(firmware).Single(x => x != images);
                slots.SelectedItem = slots.Items.Cast<FlexCardFirmwareSlot>().Single(x => x.SlotId == 5);
                Click(ButtonNamed(firmware, "Activate selected slot"));
                ConfirmMessageBox(window, "FlexCard Firmware");
                WaitFor(() => Texts(firmware).Contains("(active)"));

                // Visual descendants come outer panel first, so the last panel holding "(active)"
                // is the innermost row, whose texts are just the slot's own.
                var active = Find<StackPanel>(firmware).Last(x => Texts(x).Contains("(active)"));
                Assert.Equal(new[] { "Slot #5", "3.1.4.1", "FlexRay: 2", "CAN: 2", "(active)" }, Texts(active));
            }
            finally
            {
                // Activates image "0" so the card does not stay on slot 5 for the other tests of
                // the collection.
                new DeviceManager(new LicenseKeyEncoder(null), Factory).ActivateImage(screen.ViewModel!.DeviceInfo, "0").Wait();
            }
        }
    }
}
