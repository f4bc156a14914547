/*
 * Checks the licence core without a device or window. A shared factory creates models for two
 * hardware types given by number and for HardwareType.Unknown. Filled puts a fixed serial, four
 * key words and a spread of options on a model, and AssertSameOptions compares the option fields
 * the tests share. Each test then sends such a model through one path and back: ReaderWriter over
 * a memory stream, LicenseKeyEncoder on the key words, the factory's Clone, Change and flatten/map
 * pair, Humanizer's text, and the runtime-day conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GarveRen.Core;
using GarveRen.Avalonia.ViewModels;
using GarveRen.Core.LicenseFile;
using SYRAVEXDevice.Infos;
using Xunit;

namespace CytaRen.Tests.License
{
    public class LicenseCoreTests
    {
        /// <summary>
        /// Hardware types given only by number; CreateEnablesTheGroupsOfTheFamily shows that the
        /// factory enables different option groups for each of them.
        /// </summary>
        private const HardwareType Card = (HardwareType)9;
        private const HardwareType NetworkUnit = (HardwareType)23;

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// factory.
        /// </summary>
        private readonly LicenseModelFactory<LicenseModelViewModel> factory = new(new HardwareInfoMapping(false));

        /// <summary>
        /// Changes the given model in place and returns it, so it can wrap a Create call. It writes
        /// Key[0] to Key[3], so the model must carry at least four key words. Logging, Windows and
        /// the bus FlexRay flag are left as created, so AssertSameOptions also compares their
        /// defaults.
        /// </summary>
        private static ILicenseModel Filled(ILicenseModel model)
        {
            model.SerialNumber = 30010150240012;
            model.Key[0] = 0x0102030405060708;
            model.Key[1] = 0x1112131415161718;
            model.Key[2] = 0x2122232425262728;
            model.Key[3] = 0x3132333435363738;
            model.FirmwareOptions.Os = true;
            model.FirmwareOptions.Gateway = true;
            model.RuntimeOptions.ExpiryDateRuntimeStandard = new DateTime(2024, 5, 1);
            model.RuntimeOptions.ExpiryDateRuntimeExtended = DateTimeHelper.LifeTime;
            model.OperatingSystemOptions.Linux = true;
            model.BusOptions.CANFD = true;
            model.CommunicationControllerOptions.FlexRay = 2;
            model.CommunicationControllerOptions.CAN = 4;
            model.CommunicationControllerOptions.FlexRaySelfSync = 1;
            return model;
        }

        /// <summary>
        /// Covers the option flags and controller counts only; callers compare serial, key and
        /// expiry dates themselves.
        /// </summary>
        private static void AssertSameOptions(ILicenseModel expected, ILicenseModel actual)
        {
            Assert.Equal(expected.FirmwareOptions.Os, actual.FirmwareOptions.Os);
            Assert.Equal(expected.FirmwareOptions.Gateway, actual.FirmwareOptions.Gateway);
            Assert.Equal(expected.FirmwareOptions.Logging, actual.FirmwareOptions.Logging);
            Assert.Equal(expected.OperatingSystemOptions.Linux, actual.OperatingSystemOptions.Linux);
            Assert.Equal(expected.OperatingSystemOptions.Windows, actual.OperatingSystemOptions.Windows);
            Assert.Equal(expected.BusOptions.CANFD, actual.BusOptions.CANFD);
            Assert.Equal(expected.BusOptions.FlexRay, actual.BusOptions.FlexRay);
            Assert.Equal(expected.CommunicationControllerOptions.FlexRay, actual.CommunicationControllerOptions.FlexRay);
            Assert.Equal(expected.CommunicationControllerOptions.CAN, actual.CommunicationControllerOptions.CAN);
            Assert.Equal(expected.CommunicationControllerOptions.FlexRaySelfSync, actual.CommunicationControllerOptions.FlexRaySelfSync);
        }

        [Fact]
        public void LicenseFileWrittenThenReadKeepsEveryPart()
        {
            var readerWriter = new ReaderWriter(factory);
            var model = Filled(factory.Create(NetworkUnit));
            using var stream = new MemoryStream();

            readerWriter.Write(model, stream);
            // Write leaves the position at the end of the data; without the rewind Read would
            // start past it.
            stream.Position = 0;
            var read = readerWriter.Read(stream);

            Assert.NotNull(read);
            Assert.Equal(model.SerialNumber, read.SerialNumber);
            Assert.Equal(NetworkUnit, read.HardwareType);
            // xUnit compares the two arrays element by element, so all four key words must survive
            // the file.
            Assert.Equal(model.Key, read.Key);
            AssertSameOptions(model, read);
            Assert.Equal(new DateTime(2024, 5, 1), read.RuntimeOptions.ExpiryDateRuntimeStandard);
            Assert.Equal(DateTimeHelper.LifeTime, read.RuntimeOptions.ExpiryDateRuntimeExtended);
        }

        [Fact]
        public void UnreadableFilesReadAsNull()
        {
            var readerWriter = new ReaderWriter(factory);
            // Text that is not a licence file gives null rather than an exception.
            Assert.Null(readerWriter.Read(new MemoryStream(Encoding.UTF8.GetBytes("not a licence"))));

            // A device name the catalogue does not know reads as the generic type.
            var unknownDevice = new MemoryStream();
            readerWriter.Write(Filled(factory.Create(Card)), unknownDevice);
            // The written file names the card's device as FlexCardPMCII; only that name is
            // swapped, so the rest of the file stays readable.
            var xml = Encoding.UTF8.GetString(unknownDevice.ToArray()).Replace("FlexCardPMCII", "NoSuchDevice");
            var read = readerWriter.Read(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            // read is used without a null check, so a file rejected as a whole would fail here
            // with an exception rather than an assertion.
            Assert.Equal(HardwareType.Unknown, read.HardwareType);
        }

        [Fact]
        public void KeyEncodeThenDecodeWithoutEncryptionKeepsSerialAndOptions()
        {
            var encoder = new LicenseKeyEncoder(null);
            var model = Filled(factory.Create(Card));
            // The extended expiry is cleared before encoding and is not compared after decoding.
            model.RuntimeOptions.ExpiryDateRuntimeExtended = null;
            encoder.Encode(model, false);

            var decoded = factory.Create(Card);
            // Only the key words are copied into a fresh model, so every value checked below has
            // to come out of Decode.
            model.Key.CopyTo(decoded.Key, 0);
            encoder.Decode(decoded, false);

            Assert.Equal(model.SerialNumber, decoded.SerialNumber);
            AssertSameOptions(model, decoded);
            Assert.Equal(model.RuntimeOptions.ExpiryDateRuntimeStandard, decoded.RuntimeOptions.ExpiryDateRuntimeStandard);
        }

        [Fact]
        public void CreateEnablesTheGroupsOfTheFamily()
        {
            var card = factory.Create(Card);
            Assert.True(card.CommunicationControllerOptionsEnabled && card.OperatingSystemOptionsEnabled);
            Assert.False(card.FirmwareOptionsEnabled || card.RuntimeOptionsEnabled || card.BusOptionsEnabled);
            // Windows is true on a new card although Filled never sets it, so any round trip of a
            // card also carries this default.
            Assert.True(card.OperatingSystemOptions.Windows);

            var unit = factory.Create(NetworkUnit);
            Assert.True(unit.FirmwareOptionsEnabled && unit.RuntimeOptionsEnabled && unit.BusOptionsEnabled);
            Assert.False(unit.CommunicationControllerOptionsEnabled || unit.OperatingSystemOptionsEnabled);

            var generic = factory.Create(HardwareType.Unknown);
            Assert.True(generic.FirmwareOptionsEnabled && generic.RuntimeOptionsEnabled && generic.BusOptionsEnabled
                        && generic.CommunicationControllerOptionsEnabled && generic.OperatingSystemOptionsEnabled);
        }

        [Fact]
        public void ChangeResetsCountsAndCloneKeepsWhatTheFileCarries()
        {
            var model = Filled(factory.Create(Card));
            // Clone is checked before Change, so the clone compared here still holds the card's
            // counts.
            var clone = factory.Clone(model);
            Assert.Equal(model.Key, clone.Key);
            AssertSameOptions(model, clone);

            // Change works on the model in place. The counts and the operating-system flag that
            // Filled set are cleared, and the new type's groups are enabled.
            factory.Change(model, NetworkUnit);
            Assert.Equal(NetworkUnit, model.HardwareType);
            Assert.Equal(0u, model.CommunicationControllerOptions.CAN);
            Assert.False(model.OperatingSystemOptions.Linux);
            Assert.True(model.BusOptionsEnabled);
        }

        [Fact]
        public void FlattenedOptionsMapBackOntoAModel()
        {
            var model = Filled(factory.Create(Card));
            // Flags come out as "1" and the lifetime extended expiry as "65535", the marker
            // RuntimeDaysKeepTheLifetimeMarker checks. The key FW_LOG is expected to be absent.
            IDictionary<string, string> flat = factory.FlattenLicenseOptions(model);
            Assert.Equal("1", flat["FW_GW"]);
            Assert.Equal("65535", flat["FW_FCEXT"]);
            Assert.False(flat.ContainsKey("FW_LOG"));

            // The target has the Unknown type, on which every group is enabled (see
            // CreateEnablesTheGroupsOfTheFamily), so no option of the flattened card is dropped by
            // a disabled group.
            var target = factory.Create(HardwareType.Unknown);
            factory.MapDictionaryToLicenseModel(target, flat);
            AssertSameOptions(model, target);
            Assert.Equal(DateTimeHelper.LifeTime, target.RuntimeOptions.ExpiryDateRuntimeExtended);
        }

        [Fact]
        public void HumanizerListsEachLicensedGroup()
        {
            // Built directly rather than by the factory, so no option group or default is set up
            // first.
            var model = Filled(new LicenseModel());
            // Groups are joined by semicolons and their items by commas. The date is formatted
            // with the current culture's short pattern, as Humanizer is expected to do, so the
            // test holds in whatever culture it runs.
            Assert.Equal("Firmware: Os, Gateway;Runtime: Standard: " + $"{new DateTime(2024, 5, 1):d}" +
                         ", Extended: LifeTime;Bus: CANFD;Operating System: Linux;" +
                         "Communication Controller: 2 FlexRay, 1 FlexRay SelfSync, 4 CAN",
                Humanizer.HumanizeOptions(model));
            // A model with nothing licensed gives an empty string, not empty group headings.
            Assert.Equal(string.Empty, Humanizer.HumanizeOptions(new LicenseModel()));
        }

        [Fact]
        public void RuntimeDaysKeepTheLifetimeMarker()
        {
            // The lifetime marker converts to 65535 days and back to the same value, so it
            // survives any field stored as runtime days.
            Assert.Equal(65535u, DateTimeHelper.LifeTime.ConvertToRuntimeDays());
            Assert.Equal(DateTimeHelper.LifeTime, 65535u.ConvertFromRuntimeDays());
            // The later of these two dates is expected to give 365 days and the earlier 0, not a
            // wrapped unsigned count.
            Assert.Equal(365u, new DateTime(2023, 1, 1).ConvertToRuntimeDays());
            Assert.Equal(0u, new DateTime(2020, 1, 1).ConvertToRuntimeDays());
        }
    }
}
