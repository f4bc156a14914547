/*
 * Lets the user load a firmware image file and flash it to a device. HandleFile sets Filename and
 * a target Location derived from the file name, and the write command is enabled only while both
 * are non-empty. Running the command blocks input and flashes on a background thread. On success
 * it shows an extra notice for FPGA targets on two device types, then clears both properties,
 * which disables the command again.
 */
using Avalonia.Controls.Notifications;
using Notification = Avalonia.Controls.Notifications.Notification;
using SYRAVEX.Avalonia;
using CytaRen.Core;
using ReactiveUI;
using ReactiveUI.SourceGenerators;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Threading.Tasks;

namespace CytaRen.ViewModels
{
    public partial class FlexDeviceFirmwareUpdateViewModel : ViewModelFileLoadingSupport
    {
        private readonly INotificationManager notificationManager;
        [Reactive] public partial String Location { get; set; }
        [Reactive] public partial String Filename { get; set; }
        public ReactiveCommand<Unit, Boolean> WriteFirmwareToHardware { get; set; }

        public FlexDeviceFirmwareUpdateViewModel(IDeviceInfo deviceInfo, IDeviceManager deviceManager, Action<Boolean> blockInput, IDialogService dialogService, INotificationManager notificationManager)
        {
            this.notificationManager = notificationManager;
            // Emits true only when both strings are non-empty; for example, a file with no
            // matching target sets Location to String.Empty, so the command stays disabled.
            IObservable<Boolean> isSendToDeviceEnabled = this.WhenAnyValue(x => x.Location, x => x.Filename, (location, fileName) => !String.IsNullOrEmpty(location) && !String.IsNullOrEmpty(fileName));

            WriteFirmwareToHardware = ReactiveCommand.CreateFromTask(async () => {
                try
                {
                    // Input stays blocked through the flash and any dialog, and the finally block
                    // releases it whether the task succeeds or throws.
                    blockInput(true);
                    Boolean result = await Task.Run(() =>
                    {
                        // Runs the flash on a pool thread so the awaiting UI code is not held up
                        // while the device is written.
                        return deviceManager.FlashImage(deviceInfo, File.OpenRead(Filename), Location);
                    });
                    // A failed flash keeps the file and target for another try.
                    if (!result)
                        return result;
                    // Only targets starting with "fpga" on these two device types get the
                    // power-cycle notice; other successful flashes go straight to the success
                    // notification.
                    if ((deviceInfo.DeviceType == FL3xType.Type14_Pro || deviceInfo.DeviceType == FL3xType.Type14x) && Location.StartsWith("fpga"))
                    {
                        String message = "FPGA Firmware update successfully completed.\n\nUpdating fpga firmware is possible without a computer shut down,\nbut the changes will only take effect after a complete computer power cycle. (A restart is not sufficient.)\n\n";
                        await dialogService.ShowMessageBox("FPGA Firmware update", message, MessageBoxButtons.Ok, MessageBoxIcon.Info);
                    }
                    notificationManager.Show(new Notification("Firmware update", "Image was successfully flashed.", NotificationType.Success));
                    // Clearing both turns isSendToDeviceEnabled false, so the command stays
                    // disabled until another file is loaded.
                    Location = null;
                    Filename = null;
                    return result;
                }
                finally
                {
                    blockInput(false);
                }
            }, isSendToDeviceEnabled);


            // Exceptions thrown by the command's task arrive here, and their message is shown as
            // an error notification.
            WriteFirmwareToHardware.ThrownExceptions.Subscribe(error =>
            {
                blockInput(false);
                notificationManager.Show(new Notification("Error", "Failure during flashing image " + error.Message, NotificationType.Error));
            });
        }

        public override String ExtensionName => "Firmware images";
        /// <summary>
        /// Extensions are listed without a leading dot.
        /// </summary>
        public override List<String> Extensions => new List<string> { "s19", "fpga", "fpga2" };

        public override void HandleFile(string fileName)
        {
            if (fileName != null)
            {
                try
                {
                    // The stream is only opened to check that the file can be read; an unreadable
                    // file falls to the catch and leaves Location and Filename unchanged.
                    using (var stream = File.OpenRead(fileName))
                    {
                        String targetPath = ImageFilenameHelper.GetTargetPath(fileName);
                        if (!String.IsNullOrEmpty(targetPath))
                        {
                            Location = targetPath;
                            Filename = fileName;
                            notificationManager.Show(new Notification("File successfully loaded", "Loaded file " + fileName, NotificationType.Success));
                        }
                        else
                        {
                            // Filename is still stored, but the empty Location keeps the write
                            // command disabled.
                            Location = String.Empty;
                            Filename = fileName;
                            notificationManager.Show(new Notification("File loading failed", "Loaded file " + fileName + " does not contain any image for the current device type.", NotificationType.Warning));
                        }
                    }
                }
                catch (Exception)
                {
                    notificationManager.Show(new Notification("Error", "Failed to load file " + fileName, NotificationType.Error));
                }
            }
        }
    }
}
