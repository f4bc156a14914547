/*
 * Drives a FlexCard firmware screen: a .fwf file given to HandleFile is parsed, and its images for
 * this device type become the choices. The user picks an image and a slot. One command flashes
 * that image into the slot, and the other activates a stored slot. Slot details come from the
 * device as CurrentAdditionalDeviceInfo, which is fetched once at construction and again after
 * every flash or activation. Reactive subscriptions keep SelectedSlot, SelectedFirmwareSlot and
 * the minimum and maximum slot numbers in step with it. Both commands call the blockInput callback
 * to lock the UI while the device is busy, and release it on completion or on an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Notification = Avalonia.Controls.Notifications.Notification;
using SYRAVEX.Avalonia;
using CytaRen.Core;
using FlexCardDeviceId = Sytavio.Hardware.FlexCard.FlexCardDeviceId;
using ReactiveUI;
using ReactiveUI.SourceGenerators;

namespace CytaRen.ViewModels;

public partial class FlexCardFirmwareUpdateViewModel : ViewModelFileLoadingSupport
{
    /// <summary>
    /// deviceInfo identifies the card that every device call targets, and its DeviceType filters
    /// loaded images and picks the wording of the result dialogs.
    /// </summary>
    private readonly IDeviceInfo deviceInfo;
    private readonly IDeviceManager deviceManager;
    private readonly IDialogService dialogService;
    private readonly INotificationManager notificationManager;

    /// <summary>
    /// Yields true only when the device reports a successful flash; it yields false when the user
    /// cancels or the flash fails.
    /// </summary>
    public ReactiveCommand<Unit, bool> WriteFirmwareToHardware { get; set; }
    /// <summary>
    /// Yields the device's activation result, and shows the follow-up dialog only when that result
    /// is true.
    /// </summary>
    public ReactiveCommand<Unit, bool> ActivateSelectedImage { get; }

    [Reactive] public partial IEnumerable<FwfImageInfo> FwfImageInfos { get; set; }

    [Reactive] public partial FwfImageInfo SelectedFwfFirmware { get; set; }

    /// <summary>
    /// The slot number the UI edits. The constructor keeps it in step with SelectedFirmwareSlot by
    /// having each one set the other. This stops once the values match, because the reactive setter
    /// raises no change for an equal value.
    /// </summary>
    [Reactive] public partial uint SelectedSlot { get; set; }

    [Reactive] public partial FlexCardFirmwareSlot SelectedFirmwareSlot { get; set; }

    [Reactive] public partial IFlexCardAdditionalDeviceInfo CurrentAdditionalDeviceInfo { get; set; }

    private readonly ObservableAsPropertyHelper<uint> minimumSlotHelper;
    private readonly ObservableAsPropertyHelper<uint> maximumSlotHelper;
    /// <summary>
    /// Both read 0 until device info with slots arrives, since the helpers start at the default
    /// value.
    /// </summary>
    public uint MinimumSlot => minimumSlotHelper?.Value ?? 0;
    public uint MaximumSlot => maximumSlotHelper?.Value ?? 0;

    public FlexCardFirmwareUpdateViewModel(IDeviceInfo deviceInfo, IDeviceManager deviceManager,
        Action<bool> blockInput, IDialogService dialogService, INotificationManager notificationManager)
    {
        this.deviceInfo = deviceInfo;
        this.deviceManager = deviceManager;
        this.dialogService = dialogService;
        this.notificationManager = notificationManager;

        // Populate firmware slots if info is loaded
        var activeFirmwareSlotInfo = this.WhenAnyValue(x => x.CurrentAdditionalDeviceInfo)
            .Where(x => x != null);

        // Picks the slot the device marks active; if several are flagged, the last one wins. Each
        // selection also moves SelectedSlot through the subscription below.
        activeFirmwareSlotInfo
            .SelectMany(x => x.FirmwareSlots)
            .Where(x => x.Active)
            .Subscribe(x => SelectedFirmwareSlot = x);

        // The lowest and highest SlotId of the loaded slots give the range the UI may choose from;
        // for example, slots 1, 2 and 3 give 1 and 3.
        minimumSlotHelper = activeFirmwareSlotInfo.Select(x => x.FirmwareSlots.Min(b => b.SlotId))
            .ToProperty(this, nameof(MinimumSlot));
        maximumSlotHelper = activeFirmwareSlotInfo.Select(x => x.FirmwareSlots.Max(b => b.SlotId))
            .ToProperty(this, nameof(MaximumSlot));

        // Whenever the lowest slot number changes, the selection jumps to it, overriding the
        // active slot chosen above. At construction this sets SelectedSlot to 0.
        this.WhenAnyValue(x => x.MinimumSlot).Subscribe(x => SelectedSlot = x);

        this.WhenAnyValue(x => x.SelectedFirmwareSlot).Where(x => x != null)
            .Select(x => x.SlotId).Subscribe(x => SelectedSlot = x);

        // Maps a typed slot number back to its slot object. A number with no matching slot yields
        // null, which disables activation. Nothing happens while device info is absent, such as
        // during a refresh.
        this.WhenAnyValue(x => x.SelectedSlot).Subscribe(slotId =>
        {
            if (CurrentAdditionalDeviceInfo != null)
                SelectedFirmwareSlot = CurrentAdditionalDeviceInfo.FirmwareSlots.FirstOrDefault(x => x.SlotId == slotId);
        });
        // Slot 0 can never be activated, nor can an empty slot or the one already active.
        var canActivate =
            this.WhenAnyValue(x => x.SelectedFirmwareSlot).Select(x => x is { Active: false, IsEmpty: false, SlotId: > 0 });


        ActivateSelectedImage = ReactiveCommand.CreateFromTask(async () =>
        {
            blockInput(true);

            // The device call takes the slot id as text, formatted invariantly so that slot 2 is
            // always sent as "2".
            var activated =
                await deviceManager.ActivateImage(deviceInfo, SelectedFirmwareSlot.SlotId.ToString(CultureInfo.InvariantCulture));

            // Waits one second, then re-reads the slot data twice, so the active flags shown
            // afterwards come from the device after activation.
            await Task.Delay(TimeSpan.FromSeconds(1));
            await GetAdditionalDeviceInfoFromDevice();
            await GetAdditionalDeviceInfoFromDevice();

            blockInput(false);

            if (activated)
            {
                var messageDuringReset =
                    $"A FlexCard FW-Image was activated.\n\n" +
                    $"Changes will take effect after a complete shut down of the computer (A restart is NOT sufficient!).";
                var messageAfterReinsert =
                    $"A FlexCard FW-Image was activated.\n\n" +
                    $"Changes will take effect after reinserting the FlexCard.";
                // FlexCardPMCII needs a full shutdown; every other type needs the card reinserted.
                var activationMessage = deviceInfo.DeviceType == (int)FlexCardDeviceId.FlexCardPMCII ? messageDuringReset : messageAfterReinsert;
                await dialogService.ShowMessageBox("FlexCard Firmware", activationMessage,
                    MessageBoxButtons.Ok, MessageBoxIcon.Information);
            }

            return activated;
        }, canActivate, RxApp.MainThreadScheduler);

        // Subscribing here keeps failures out of ReactiveUI's default exception handler, which
        // would rethrow them. It also releases the input lock that the command body left set when
        // it threw.
        ActivateSelectedImage.ThrownExceptions.Subscribe(error =>
        {
            blockInput(false);
            notificationManager.Show(new Notification("Error", "Failure during activating FlexCard image",
                NotificationType.Error));
        });

        // Runs the first device query as soon as the view model is built; the result lands in
        // CurrentAdditionalDeviceInfo and starts the slot pipelines.
        ReactiveCommand.CreateFromTask(async () =>
        {
            CurrentAdditionalDeviceInfo = await GetAdditionalDeviceInfoFromDevice();
        }).Execute().Subscribe();

        var isFirmwareSelected = this.WhenAnyValue(x => x.SelectedFwfFirmware)
            .Select(vm => vm != null);

        WriteFirmwareToHardware = ReactiveCommand.CreateFromTask(async () =>
        {
            try
            {
                var warning =
                    "WARNING, take a few seconds to read the following information:\n\n" +
                    "1. The next process will update your firmware, this operation can take few minutes. " +
                    "Once the update process started you may not abort the operation.\n\n" +
                    "2. If something wrong happened while the update was processing, or if a failure message appeared, \n" +
                    "DO NOT UNPLUG THE FLEXCARD OF YOUR COMPUTER AND TRY TO UPDATE THE FIRMWARE AGAIN.\n\n" +
                    "3. If you unplug the flexcard while the update has not been completed, the flexcard\n " +
                    "will not be recognized by your computer anymore and a further update will not be possible.\n\n\n" +
                    "Proceed with the firmware update now?";

                var updateConfirmation = await dialogService.ShowMessageBox("FlexCard Firmware Update", warning,
                    MessageBoxButtons.OkCancel,
                    MessageBoxIcon.Warning);
                // Only an explicit Cancel aborts; any other dialog result proceeds to flashing.
                if (updateConfirmation == MessageBoxResult.Cancel)
                    return false;

                // use both parameters here, SlotId can becoming invalid after execution
                var slotToUpdate = SelectedSlot;
                var image = SelectedFwfFirmware.Data;

                // Input is locked only after confirmation, so the dialog stays usable, and the
                // finally block always releases it. Flashing runs on a pool thread so the UI
                // thread stays responsive during the long write.
                blockInput(true);
                
                // this takes a while
                var writeToDeviceResult = await Task.Run(() =>
                    deviceManager.FlashImage(deviceInfo, new MemoryStream(image),
                        slotToUpdate.ToString(CultureInfo.InvariantCulture)));

                // Slot data is refreshed whether or not the flash succeeded. That refresh may move
                // SelectedSlot, which is why the slot and image were captured earlier.
                await GetAdditionalDeviceInfoFromDevice();
                if (writeToDeviceResult)
                {
                    var confirmationMessageAfterFlash =
                        $"Firmware update of slot {slotToUpdate} successfully completed.\n\n" +
                        "Writing/activating further target slots on the FlexCard is possible without a computer shut down,\n" +
                        "but the changes will only take effect after a complete computer shutdown. (A restart is not sufficient.)\n\n" +
                        "If you want to use this image, you need to activate the corresponding slot.";

                    var confirmationMessageAfterReinsert =
                        $"Firmware update of slot {slotToUpdate} successfully completed.\n" +
                        "\n" +
                        "Writing/activating further target slots on the FlexCard \n" +
                        "is possible without reinserting the FlexCard, but the changes will\n" +
                        "only take effect after reinserting the FlexCard\n" +
                        "\n" +
                        "If you want to use this image, you need to activate the corresponding slot.";
                    var confirmationMessage = deviceInfo.DeviceType == (int)FlexCardDeviceId.FlexCardPMCII ? confirmationMessageAfterFlash : confirmationMessageAfterReinsert;
                    await dialogService.ShowMessageBox("FlexCard Firmware update",
                        confirmationMessage,
                        MessageBoxButtons.Ok, MessageBoxIcon.Information);
                }
                return writeToDeviceResult;
            }
            finally
            {
                blockInput(false);
            }
        }, isFirmwareSelected);

        // Catches exceptions from the confirmation dialog, the flash or the refresh, and shows a
        // notification instead of letting them reach ReactiveUI's default handler.
        WriteFirmwareToHardware.ThrownExceptions.Subscribe(error =>
        {
            blockInput(false);
            notificationManager.Show(new Notification("Error", "Failure during flashing FlexCard image",
                NotificationType.Error));
        });
    }

    /// <summary>
    /// Restricts file loading for this view model to the fwf extension, under the label below.
    /// </summary>
    public override List<string> Extensions => new List<string> { "fwf" };

    public override string ExtensionName => "Firmware Files";

    /// <summary>
    /// Clears CurrentAdditionalDeviceInfo before asking the device, so that a non-null result
    /// always raises a change, even when it equals the old one, and the slot pipelines run again. A
    /// result that is not IFlexCardAdditionalDeviceInfo leaves the property null, so the slot
    /// pipelines stay idle.
    /// </summary>
    private async Task<IFlexCardAdditionalDeviceInfo> GetAdditionalDeviceInfoFromDevice()
    {
        CurrentAdditionalDeviceInfo = null;
        var additionalDeviceInfo = await deviceManager.GetAdditionalInfo(deviceInfo);
        CurrentAdditionalDeviceInfo = additionalDeviceInfo as IFlexCardAdditionalDeviceInfo;

        return CurrentAdditionalDeviceInfo;
    }

    /// <summary>
    /// Loads a firmware container from disk and offers only the images whose DeviceId matches this
    /// device's DeviceType. A null name is ignored. A file with no matching image only raises a
    /// warning and leaves the previous choices in place.
    /// </summary>
    public override void HandleFile(string fileName)
    {
        if (fileName == null)
            return;

        try
        {
            using var fileStream = File.OpenRead(fileName);
            var images = new FwfParser(fileStream).Images.Where(x => x.DeviceId == deviceInfo.DeviceType);

            if (images.Count() > 0)
            {
                FwfImageInfos = images;
                notificationManager.Show(new Notification("File successfully loaded", $"Loaded file {fileName}",
                    NotificationType.Success));
            }
            else
            {
                notificationManager.Show(new Notification("File loaded",
                    $"Loaded file {fileName} does not contain any image for the current device type.",
                    NotificationType.Warning));
            }
        }
        catch (Exception)
        {
            notificationManager.Show(new Notification("Error", $"Failed to load file {fileName}",
                NotificationType.Error));
        }
    }
}
