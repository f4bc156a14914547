/*
 * Drives the detail screen for one device: it shows the device's picture and identity, reads its
 * current license when the view is activated, loads a license file checked against the device
 * serial, writes that license to the device and restarts it, and exports the current license to a
 * file. A shared BlockInput flag is set while a license is being written or while the firmware
 * child view model is working, and it disables Close and CanClose. NewLicenseModel is set only by
 * HandleFile after its checks pass, and its presence enables WriteLicenseToHardware. Notifications
 * go through the INotificationManager resolved from Splat's Locator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Notification = Avalonia.Controls.Notifications.Notification;
using Avalonia.Media.Imaging;
using SYRAVEX.Avalonia;
using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using GarveRen.Core.LicenseFile;
using SYRAVEXDevice.Infos;
using CytaRen.Core;
using ReactiveUI;
using ReactiveUI.SourceGenerators;
using Splat;
using GarveRen.Avalonia;

namespace CytaRen.ViewModels;

public partial class DeviceUpdateViewModel : ViewModelFileLoadingSupport, IClosing, IActivatableViewModel
{
  private readonly IDeviceManager deviceManager;
  private readonly IReaderWriter readerWriter;

  /// <summary>
  /// Used only in the constructor to fetch the picture stream for this device type.
  /// </summary>
  private readonly IHardwareInfoMapping hardwareInfoMapping =
    new HardwareInfoMapping(false);

  public DeviceUpdateViewModel(
    IDeviceInfo deviceInfo,
    IDeviceManager deviceManager,
    IReaderWriter readerWriter,
    IDialogService dialogService)
  {
    Activator = new ViewModelActivator();
    this.deviceManager = deviceManager;
    this.readerWriter = readerWriter;
    DeviceInfo = deviceInfo;
    // The stream is disposed when the constructor ends, and DecodeToWidth keeps the aspect ratio
    // at a width of 600 pixels.
    using var stream = hardwareInfoMapping.GetBitmap(DeviceInfo.DeviceType);
    Picture = Bitmap.DecodeToWidth(stream, 600, BitmapInterpolationMode.HighQuality);
    // The command runs no action of its own and can execute only while BlockInput is false, the
    // same condition CanClose reports.
    Close = ReactiveCommand.Create(
      () => { },
      this.WhenAnyValue(x => x.BlockInput, (blockInput) => !blockInput));
    Save = ReactiveCommand.CreateFromTask(SaveFileAsync);
    ShowSaveFileDialog = new Interaction<string, string?>();
    OpenDiagnosisPage = ReactiveCommand.Create(
      () =>
      {
        // UseShellExecute lets the operating system open the URL in its default browser.
        Process.Start(
          new ProcessStartInfo(
            $"http://{DeviceInfo!.IPAddress}/diagnosis") { UseShellExecute = true });
      });
    // WriteLicenseToHardware stays disabled until HandleFile has accepted a license file.
    var isLicenseLoaded = this.WhenAnyValue(x => x.NewLicenseModel)
      .Select(vm => vm != null);
    WriteLicenseToHardware =
      ReactiveCommand.CreateFromTask<bool>(
        async () =>
        {
          var writeResult = true;
          // BlockInput stays true across the write, the restart and the re-read, and the finally
          // block clears it even when a step throws; that exception then surfaces through the
          // command.
          BlockInput = true;
          try
          {
            writeResult = await Task.Run(
              async () => await deviceManager.SetLicense(
                DeviceInfo,
                NewLicenseModel!));
            // The device is restarted whether or not SetLicense reported success, and the license
            // is then read back so CurrentLicense reflects what the device holds.
            await Task.Run(async () => await deviceManager.Restart(DeviceInfo));

            CurrentLicense = await GetLicenseFromDevice();
          }
          finally
          {
            BlockInput = false;
          }

          return writeResult;
        },
        isLicenseLoaded);

    // FlexCard devices get their own firmware view model, and both kinds receive a callback, so
    // firmware work also sets BlockInput.
    if (deviceInfo is FlexCardDeviceInfo)
    {
      FirmwareUpdateViewModel = new FlexCardFirmwareUpdateViewModel(
        deviceInfo,
        this.deviceManager,
        (x) => BlockInput = x,
        dialogService,
        Locator.Current.GetService<INotificationManager>()!);
    }
    else
    {
      FirmwareUpdateViewModel =
        new FlexDeviceFirmwareUpdateViewModel(
          deviceInfo,
          this.deviceManager,
          (x) => BlockInput = x,
          dialogService,
          Locator.Current.GetService<INotificationManager>()!);
    }

    // This is null when deviceManager is null, and otherwise a task that the view can await.
    AdditionalDeviceInfo = deviceManager?.GetAdditionalInfo(deviceInfo);

    this.WhenActivated(
      disposables =>
      {
        // The license is reloaded on each activation, and disposing the subscription on
        // deactivation drops a result that arrives later.
        _ = GetLicenseFromDevice()
          .ToObservable()
          .Subscribe(result => CurrentLicense = result)
          .DisposeWith(disposables);
      });
  }

  public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>
    Save { get; }

  /// <summary>
  /// The view handles this interaction with the serial number as the suggested file name and
  /// returns the chosen path, or null when the user cancels.
  /// </summary>
  public Interaction<string, string?> ShowSaveFileDialog
  {
    get;
  }

  public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>
    OpenDiagnosisPage
  { get; }

  public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>
    Close
  { get; }

  public ReactiveCommand<System.Reactive.Unit, bool>
    WriteLicenseToHardware
  { get; }

  public IDeviceInfo DeviceInfo { get; }

  public Task<IAdditionalDeviceInfo?> AdditionalDeviceInfo { get; }

  public ViewModelBase? FirmwareUpdateViewModel { get; }

  [Reactive] public partial ILicenseModel? CurrentLicense { get; set; }

  [Reactive] public partial ILicenseModel? NewLicenseModel { get; set; }

  [Reactive] public partial bool BlockInput { get; set; }

  [Reactive] public partial string? ProgressStatus { get; set; }

  public Bitmap Picture { get; }

  public HardwareType HardwareType
  {
    get => (HardwareType)DeviceInfo!.DeviceType;
  }

  public ulong Serial => DeviceInfo!.SerialNumber;

  public bool CanClose => !BlockInput;

  public override string ExtensionName => "License Files";
  /// <summary>
  /// The "*" entry lets the user pick files with any extension.
  /// </summary>
  public override List<string> Extensions =>
    new List<string>() { "lic", "xml", "*" };

  public override void HandleFile(string? fileName)
  {
    if (fileName != null)
    {
      var loadedFileName = fileName;
      var notificationManager = Locator.Current.GetService<INotificationManager>()!;
      try
      {
        using var stream = File.OpenRead(loadedFileName);
        var model = readerWriter.Read(stream);
        // A license for another device is rejected before the key check, for example a file for
        // serial 1234 loaded while Serial is 5678.
        if (model.SerialNumber != Serial)
        {
          notificationManager.Show(
            new Notification(
              "Error",
              $"Failed to load file {fileName}." +
              "\n\nSerial numbers are not identical.",
              NotificationType.Error,
              TimeSpan.FromSeconds(10)));
          return;
        }

        // A key that is all zeros is refused, and so is an empty key, because All returns true on
        // an empty sequence.
        if (model.Key.All(x => x == 0))
        {
          notificationManager.Show(
            new Notification(
              "Error",
              $"Failed to load file {fileName}." +
              "\n\nInvalid license keys.",
              NotificationType.Error,
              TimeSpan.FromSeconds(10)));
          return;
        }

        // This is reached only after both checks pass, so a model set here always matches Serial.
        NewLicenseModel = model;
        notificationManager.Show(
            new Notification(
              "File successfully loaded",
              $"Loaded file {fileName}",
              NotificationType.Success));
      }
      catch (Exception)
      {
        // Failures while opening or parsing the file end here and leave NewLicenseModel unchanged.
        notificationManager.Show(
          new Notification(
            "Error",
            $"Failed to load file {fileName}",
            NotificationType.Error));
      }
    }
  }

  private async Task<ILicenseModel> GetLicenseFromDevice()
  {
    return await deviceManager.GetLicense(DeviceInfo);
  }

  private async Task SaveFileAsync()
  {
    var saveFileName =
      await this.ShowSaveFileDialog.Handle(Serial.ToString());
    // A null path means the dialog was cancelled, and nothing is written.
    if (saveFileName != null)
    {
      var notificationManager =
        Locator.Current.GetService<INotificationManager>()!;

      try
      {
        // The first four key entries are set to zero before writing, so the file is written with
        // those entries as zero; a null CurrentLicense or a shorter key throws here and is
        // reported by the catch below.
        CurrentLicense!.Key[0] = 0;
        CurrentLicense.Key[1] = 0;
        CurrentLicense.Key[2] = 0;
        CurrentLicense.Key[3] = 0;
        readerWriter.Write(CurrentLicense, saveFileName);

        notificationManager.Show(
          new Notification(
            "File successfully saved",
            $"Saved file {saveFileName}",
            NotificationType.Success));
      }
      catch (Exception)
      {
        notificationManager.Show(
          new Notification(
            "Error",
            $"Failed to save file {saveFileName}",
            NotificationType.Error));
      }
    }
  }

  public ViewModelActivator Activator { get; }
}
