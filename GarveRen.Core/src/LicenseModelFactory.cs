/*
 * Converts license data between three forms: an ILicenseModel instance, a
 * TelvilinElectronicsLicenseFile object and a flat name-to-string dictionary. Five tables, filled
 * in the constructor, pair each feature name used in the file with an expression that selects one
 * property of an options object. The generic helpers walk these tables in both directions, so one
 * table entry drives reading, writing, flattening and mapping back for its feature. Change derives
 * which option sections are enabled from the hardware family flags. Building a model from a file
 * first creates a blank model for the hardware type, then applies the new-format feature groups,
 * and applies the legacy CAN, FlexRay and Software items last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SYRAVEXDevice.Infos;
using GarveRen.Core.LicenseFile;
using System.Linq.Expressions;

namespace GarveRen.Core
{
    /// <summary>
    /// T is created with new() as the blank model that Create and Change fill in, so every model
    /// this factory returns is a T.
    /// </summary>
    public class LicenseModelFactory<T> : ILicenseModelFactory where T : ILicenseModel, new()
    {
        /// <summary>
        /// Boolean firmware features keyed by file name. The runtime date table below writes into
        /// the same firmware_midget group, so the names in the two tables must stay distinct or a
        /// feature would be read into both.
        /// </summary>
        private readonly Dictionary<string, Expression<Func<ILicenseFirmwareOptions, bool>>>
            licenseFirmwareOptionsExpressions =
                new Dictionary<string, Expression<Func<ILicenseFirmwareOptions, bool>>>();

        private readonly Dictionary<string, Expression<Func<ILicenseRuntimeOptions, DateTime?>>>
            licenseFirmwareOptionsDateExpressions =
                new Dictionary<string, Expression<Func<ILicenseRuntimeOptions, DateTime?>>>();

        /// <summary>
        /// Resolves a HardwareType to its internal device name and family flags, and an internal
        /// name back to a HardwareType.
        /// </summary>
        private readonly IHardwareInfoMapping hardwareInfoMapping;

        private readonly Dictionary<string, Expression<Func<ILicenseOperatingSystemOptions, bool>>>
            licenseOperatingSystemOptionsExpressions =
                new Dictionary<string, Expression<Func<ILicenseOperatingSystemOptions, bool>>>();

        private readonly Dictionary<string, Expression<Func<ILicenseBusOptions, bool>>>
            licenseBusOptionsExpressions =
                new Dictionary<string, Expression<Func<ILicenseBusOptions, bool>>>();

        /// <summary>
        /// Bus features and these controller counts share the communication_controller group, which
        /// is why the keys here ("FlexRay") differ from the bus keys ("FlexRayInterface").
        /// </summary>
        private readonly Dictionary<string, Expression<Func<ILicenseCommunicationControllerOptions, uint>>>
            licenseCommunicationControllerOptionsExpressions =
                new Dictionary<string, Expression<Func<ILicenseCommunicationControllerOptions, uint>>>();

        public LicenseModelFactory(IHardwareInfoMapping hardwareInfoMapping)
        {
            this.hardwareInfoMapping = hardwareInfoMapping;

            // The keys of all five tables are distinct, which FlattenOptions relies on because it
            // adds every table's entries into one dictionary with Add. To support a new feature,
            // add one entry to the matching table.
            licenseFirmwareOptionsExpressions["FW_OS"] = f => f.Os;
            licenseFirmwareOptionsExpressions["FW_LOG"] = f => f.Logging;
            licenseFirmwareOptionsExpressions["FW_RBS"] = f => f.RemainingBusSimulation;
            licenseFirmwareOptionsExpressions["FW_GW"] = f => f.Gateway;
            licenseFirmwareOptionsExpressions["FW_ANA"] = f => f.Analyzing;
            licenseFirmwareOptionsExpressions["FW_CTRL"] = f => f.Control;
            licenseFirmwareOptionsExpressions["FW_DRV"] = f => f.Driver;
            licenseFirmwareOptionsExpressions["FW_XCP"] = f => f.Xcp;
            licenseFirmwareOptionsExpressions["FW_MCPU"] = f => f.MCPU;

            licenseFirmwareOptionsDateExpressions["FW_FCSTD"] = f => f.ExpiryDateRuntimeStandard;
            licenseFirmwareOptionsDateExpressions["FW_FCEXT"] = f => f.ExpiryDateRuntimeExtended;

            licenseOperatingSystemOptionsExpressions["Windows"] = f => f.Windows;
            licenseOperatingSystemOptionsExpressions["Xenomai"] = f => f.Xenomai;
            licenseOperatingSystemOptionsExpressions["Linux"] = f => f.Linux;
            licenseOperatingSystemOptionsExpressions["LabView"] = f => f.LabView;

            licenseBusOptionsExpressions["FlexRayInterface"] = f => f.FlexRay;
            licenseBusOptionsExpressions["CANFDInterface"] = f => f.CANFD;
            licenseBusOptionsExpressions["EthernetInterface"] = f => f.Ethernet;

            licenseCommunicationControllerOptionsExpressions["FlexRay"] = f => f.FlexRay;
            licenseCommunicationControllerOptionsExpressions["CAN"] = f => f.CAN;
            licenseCommunicationControllerOptionsExpressions["FrSelfSync"] = f => f.FlexRaySelfSync;
        }

        /// <summary>
        /// The public overload always applies hardware defaults, so switching type on an existing
        /// model overwrites its controller counts and operating-system choices.
        /// </summary>
        public void Change(ILicenseModel licenseModel, HardwareType newHardwareType)
        {
            Change(licenseModel, newHardwareType, true);
        }

        /// <summary>
        /// Round-trips through the file form, so the copy holds only what the file stores. Enabled
        /// flags are recomputed from the hardware type, and no defaults are applied.
        /// </summary>
        public ILicenseModel Clone(ILicenseModel licenseModel)
        {
            TelvilinElectronicsLicenseFile licenseFile = Create(licenseModel);
            return Create(licenseFile);
        }

        public ILicenseModel Create(HardwareType hardwareType)
        {
            return Create(hardwareType, true);
        }

        /// <summary>
        /// Builds the model with defaults off, so controller counts start at 0 and operating
        /// systems start at false before the file's values are applied.
        /// </summary>
        public ILicenseModel Create(TelvilinElectronicsLicenseFile licenseFile)
        {
            HardwareType hardwareType =
                hardwareInfoMapping.GetHardwareTypeFromInternalName(licenseFile.Device.name);
            ILicenseModel licenseModel = Create(hardwareType, false);

            // serial is written as plain decimal and read back with the invariant culture. A
            // missing or non-numeric serial makes ulong.Parse throw.
            licenseModel.SerialNumber = ulong.Parse(licenseFile.Device.serial, CultureInfo.InvariantCulture);
            licenseModel.HardwareType = hardwareType;
            // The key words are stored as hex without a prefix. AllowHexSpecifier parses, for
            // example, "00000000000000ff" as 255.
            licenseModel.Key[0] = ulong.Parse(licenseFile.Key.K0, NumberStyles.AllowHexSpecifier,
                CultureInfo.InvariantCulture);
            licenseModel.Key[1] = ulong.Parse(licenseFile.Key.K1, NumberStyles.AllowHexSpecifier,
                CultureInfo.InvariantCulture);
            licenseModel.Key[2] = ulong.Parse(licenseFile.Key.K2, NumberStyles.AllowHexSpecifier,
                CultureInfo.InvariantCulture);
            licenseModel.Key[3] = ulong.Parse(licenseFile.Key.K3, NumberStyles.AllowHexSpecifier,
                CultureInfo.InvariantCulture);
            ParseFeaturesFromFile(licenseFile, ItemsChoiceType.firmware_midget, licenseModel.FirmwareOptions,
                licenseFirmwareOptionsExpressions, x => x != 0, true);
            // The whole firmware_midget group is parsed twice, once per table. Every feature's
            // value is converted by both converters, and only features named in the current table
            // are applied.
            ParseFeaturesFromFile(licenseFile, ItemsChoiceType.firmware_midget, licenseModel.RuntimeOptions,
                licenseFirmwareOptionsDateExpressions, x => DateTimeHelper.ConvertFromRuntimeDays((uint)x), true);
            ParseFeaturesFromFile(licenseFile, ItemsChoiceType.software, licenseModel.OperatingSystemOptions,
                licenseOperatingSystemOptionsExpressions, x => x != 0);
            ParseFeaturesFromFile(licenseFile, ItemsChoiceType.communication_controller, licenseModel.BusOptions,
                licenseBusOptionsExpressions, x => x != 0, true);
            ParseFeaturesFromFile(licenseFile, ItemsChoiceType.communication_controller,
                licenseModel.CommunicationControllerOptions,
                licenseCommunicationControllerOptionsExpressions, x => (uint)x, true);
            // Must run after the new-format parsing, because it only fills controller counts that
            // are still 0.
            HandleOldFormat(licenseFile, licenseModel);

            return licenseModel;
        }

        /// <summary>
        /// The output always has version 1. Each feature group is written only for values the
        /// shouldSet predicate accepts, so false flags, null dates and zero counts are omitted.
        /// </summary>
        public TelvilinElectronicsLicenseFile Create(ILicenseModel licenseModel)
        {
            IHardwareInfo hardwareInfo = hardwareInfoMapping.GetHardwareInfo(licenseModel.HardwareType);

            var licenseFile = new TelvilinElectronicsLicenseFile
            {
                version = 1,
                Device = new Device
                {
                    name = hardwareInfo.InternalName,
                    serial = licenseModel.SerialNumber.ToString(CultureInfo.InvariantCulture)
                },
                Key = new Key
                {
                    K0 = licenseModel.Key[0].ToString("x16", CultureInfo.InvariantCulture),
                    K1 = licenseModel.Key[1].ToString("x16", CultureInfo.InvariantCulture),
                    K2 = licenseModel.Key[2].ToString("x16", CultureInfo.InvariantCulture),
                    K3 = licenseModel.Key[3].ToString("x16", CultureInfo.InvariantCulture)
                },
                Features = new Features
                {
                    Items = new object[]
                    {
                        new CAN(), new FlexRay(), new Software(), new @group(), new @group(), new @group()
                    },
                    ItemsElementName = new[]
                    {
                        ItemsChoiceType.CAN, ItemsChoiceType.FlexRay, ItemsChoiceType.Software,
                        ItemsChoiceType.communication_controller, ItemsChoiceType.firmware_midget,
                        ItemsChoiceType.software
                    }
                }
            };

            // Firmware and runtime features are appended into one group. Passing true here defers
            // the empty check to the runtime call. Removing the group at this point would make the
            // next Get return null.
            SetFeatureOptions(licenseFile, ItemsChoiceType.firmware_midget, licenseModel.FirmwareOptions,
                licenseFirmwareOptionsExpressions, x => x, x => x ? "1" : "0", true);
            // This is the last write to firmware_midget, so the empty check applies here. If no
            // firmware flag is true and no expiry date is set, the group is removed.
            SetFeatureOptions(licenseFile, ItemsChoiceType.firmware_midget, licenseModel.RuntimeOptions,
                licenseFirmwareOptionsDateExpressions, x => x.HasValue,
                x => DateTimeHelper.ConvertToRuntimeDays(x.Value).ToString(CultureInfo.InvariantCulture));
            SetFeatureOptions(licenseFile, ItemsChoiceType.software, licenseModel.OperatingSystemOptions,
                licenseOperatingSystemOptionsExpressions, x => x, x => x ? "1" : "0");
            SetFeatureOptions(licenseFile, ItemsChoiceType.communication_controller, licenseModel.BusOptions,
                licenseBusOptionsExpressions, x => x, x => x ? "1" : "0", true);
            // The controller-count call is the last write to communication_controller. It drops
            // the group when neither a bus flag nor a nonzero count was written. For example, CAN
            // = 2 becomes feature "CAN" with value "2".
            SetFeatureOptions(licenseFile, ItemsChoiceType.communication_controller,
                licenseModel.CommunicationControllerOptions,
                licenseCommunicationControllerOptionsExpressions, x => x != 0,
                x => x.ToString(CultureInfo.InvariantCulture));

            return licenseFile;
        }

        /// <summary>
        /// Produces the same names and value strings as the file writer. For example, FW_LOG = true
        /// gives "FW_LOG" with "1", and a set expiry date gives its runtime-day count.
        /// </summary>
        public IDictionary<string, string> FlattenLicenseOptions(ILicenseModel licenseModel)
        {
            var dictionary = new Dictionary<string, string>();
            FlattenOptions(dictionary, licenseModel.FirmwareOptions,
                licenseFirmwareOptionsExpressions, x => x, x => x ? "1" : "0");
            FlattenOptions(dictionary, licenseModel.RuntimeOptions,
                licenseFirmwareOptionsDateExpressions, x => x.HasValue,
                x => DateTimeHelper.ConvertToRuntimeDays(x.Value).ToString(CultureInfo.InvariantCulture));
            FlattenOptions(dictionary, licenseModel.OperatingSystemOptions,
                licenseOperatingSystemOptionsExpressions, x => x, x => x ? "1" : "0");
            FlattenOptions(dictionary, licenseModel.BusOptions,
                licenseBusOptionsExpressions, x => x, x => x ? "1" : "0");
            FlattenOptions(dictionary, licenseModel.CommunicationControllerOptions,
                licenseCommunicationControllerOptionsExpressions, x => x != 0,
                x => x.ToString(CultureInfo.InvariantCulture));
            return dictionary;
        }

        /// <summary>
        /// Keys missing from the dictionary leave the model's properties unchanged. Keys that no
        /// table knows are ignored.
        /// </summary>
        public void MapDictionaryToLicenseModel(ILicenseModel licenseModel, IDictionary<string, string> dictionary)
        {
            MapDictionaryToLicenseModel(dictionary, licenseModel.FirmwareOptions,
                licenseFirmwareOptionsExpressions, x => x == "1");
            MapDictionaryToLicenseModel(dictionary, licenseModel.RuntimeOptions,
                licenseFirmwareOptionsDateExpressions,
                x => uint.TryParse(x, out uint days) ? DateTimeHelper.ConvertFromRuntimeDays(days) : (DateTime?) null);
            MapDictionaryToLicenseModel(dictionary, licenseModel.OperatingSystemOptions,
                licenseOperatingSystemOptionsExpressions, x => x == "1");
            MapDictionaryToLicenseModel(dictionary, licenseModel.BusOptions,
                licenseBusOptionsExpressions, x => x == "1");
            // Unlike the other tables, controller counts use uint.Parse, so a non-numeric value
            // under "CAN", "FlexRay" or "FrSelfSync" throws.
            MapDictionaryToLicenseModel(dictionary, licenseModel.CommunicationControllerOptions,
                licenseCommunicationControllerOptionsExpressions,
                x => uint.Parse(x, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A null options object adds nothing. Each property is read twice, once for the filter and
        /// once for the conversion. Add throws if a key is already present in the dictionary.
        /// </summary>
        private static void FlattenOptions<TModelOption, TValue>(Dictionary<string, string> dictionary,
            TModelOption licenseModelOptions, IDictionary<string, Expression<Func<TModelOption, TValue>>> expressionsDictionary, Func<TValue, bool> shouldSet, Func<TValue, string> convert)
        {
            if (licenseModelOptions != null)
            {
                foreach (KeyValuePair<string, string> pair in expressionsDictionary.Where(x => shouldSet(ExpressionHelper.GetPropertyValue(licenseModelOptions, x.Value)))
                    .ToDictionary(x => x.Key, x => convert(ExpressionHelper.GetPropertyValue(licenseModelOptions, x.Value))))
                {
                    dictionary.Add(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Walks the incoming dictionary rather than the table, so only supplied keys are
        /// converted. For booleans, any value other than exactly "1" sets false.
        /// </summary>
        private static void MapDictionaryToLicenseModel<TModelOption, TValue>(IDictionary<string, string> dictionary,
            TModelOption licenseModelOptions, IDictionary<string, Expression<Func<TModelOption, TValue>>> expressionsDictionary,
            Func<string, TValue> convert)
        {
            if (licenseModelOptions != null)
            {
                foreach (KeyValuePair<string, string> pair in dictionary)
                {
                    if (expressionsDictionary.TryGetValue(pair.Key, out var getter))
                    {
                        TValue convertedValue = convert(pair.Value);
                        ExpressionHelper.SetPropertyValue(licenseModelOptions, getter, convertedValue);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the group by choiceType. A missing group or a group with no feature array
        /// leaves the model untouched.
        /// </summary>
        private static void ParseFeaturesFromFile<TModelOption, TValue>(TelvilinElectronicsLicenseFile licenseFile,
            ItemsChoiceType choiceType, TModelOption licenseModelOptions,
            IDictionary<string, Expression<Func<TModelOption, TValue>>> dictionary, Func<ulong, TValue> converter,
            bool allowOtherValues = false)
        {
            @group licenseOptions = Get<@group>(licenseFile.Features, choiceType);

            if (licenseOptions?.feature != null)
            {
                foreach (feature feature in licenseOptions.feature)
                {
                    // The value is converted before the name is checked, so features from the
                    // other table that shares this group are also converted, and then discarded.
                    TValue value = converter(GetOptionValue(feature));
                    
                    if (dictionary.TryGetValue(feature.name, out var setter))
                    {
                        ExpressionHelper.SetPropertyValue(licenseModelOptions, setter, value);
                    }
                }
            }
        }

        /// <summary>
        /// New features are appended after any already in the group. This lets two tables write
        /// into one group across consecutive calls.
        /// </summary>
        private static void SetFeatureOptions<TModelOption, TValue>(TelvilinElectronicsLicenseFile licenseFile,
            ItemsChoiceType choiceType, TModelOption licenseModelOptions,
            IDictionary<string, Expression<Func<TModelOption, TValue>>> expressionsDictionary,
            Func<TValue, bool> shouldSet, Func<TValue, string> convert, bool skipEmptyCheck = false)
        {
            if (licenseModelOptions != null)
            {
                @group licenseOptions = Get<@group>(licenseFile.Features, choiceType);

                var newFeatures = expressionsDictionary.Where(x => shouldSet(ExpressionHelper.GetPropertyValue(licenseModelOptions, x.Value)))
                    .Select(x => new feature
                    {
                        name = x.Key,
                        value = convert(ExpressionHelper.GetPropertyValue(licenseModelOptions, x.Value))
                    }).ToList();

                if (licenseOptions.feature != null)
                {
                    licenseOptions.feature = licenseOptions.feature.Concat(newFeatures).ToArray();
                }
                else
                {
                    licenseOptions.feature = newFeatures.ToArray();
                }

                // An empty group is removed only when the caller has not deferred the check with
                // skipEmptyCheck, so the last writer to a group decides whether it stays.
                if (licenseOptions.feature.Length == 0 && !skipEmptyCheck)
                {
                    Remove(licenseFile.Features, choiceType);
                }
            }
        }

        /// <summary>
        /// Empty, null, non-numeric or out-of-range values read as 0, which becomes false for flags
        /// and 0 for counts.
        /// </summary>
        private static ulong GetOptionValue(feature f)
        {
            if (ulong.TryParse(f.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong rawValue))
            {
                return rawValue;
            }

            return 0;
        }

        /// <summary>
        /// Returns the item at the first matching element name. The result is null when the name is
        /// absent or when the item is not of type TValue.
        /// </summary>
        private static TValue Get<TValue>(Features features, ItemsChoiceType choice) where TValue : class
        {
            for (int index = 0; index < features.ItemsElementName.Length; ++index)
            {
                if (features.ItemsElementName[index] == choice)
                {
                    return features.Items[index] as TValue;
                }
            }

            return null;
        }

        /// <summary>
        /// Only the first matching entry is removed. Both arrays are filtered by the same index so
        /// that they stay aligned.
        /// </summary>
        private static void Remove(Features features, ItemsChoiceType choice)
        {
            var foundIndex = -1;
            for (int index = 0; index < features.ItemsElementName.Length; ++index)
            {
                if (features.ItemsElementName[index] == choice)
                {
                    foundIndex = index;
                    break;
                }
            }

            if (foundIndex != -1)
            {
                features.ItemsElementName = features.ItemsElementName
                    .Where((type, index) => index != foundIndex)
                    .ToArray();
                features.Items = features.Items
                    .Where((type, index) => index != foundIndex)
                    .ToArray();
            }
        }

        /// <summary>
        /// Controller counts and operating-system flags are reset first, so a type change never
        /// carries over old values. Firmware, runtime and bus option values are kept, and only
        /// their enabled flags are recomputed.
        /// </summary>
        private void Change(ILicenseModel licenseModel, HardwareType newHardwareType, bool setDefaultValues)
        {
            IHardwareInfo hardwareInfo = hardwareInfoMapping.GetHardwareInfo(newHardwareType);

            licenseModel.HardwareType = newHardwareType;

            licenseModel.FirmwareOptionsEnabled = hardwareInfo.Family.HasFlag(DeviceFamily.Runtime);
            // The RuntimeLossy flag turns off runtime options even on a Runtime device. The check
            // further down can turn them back on.
            licenseModel.RuntimeOptionsEnabled = hardwareInfo.Family.HasFlag(DeviceFamily.Runtime) &&
                                                 !hardwareInfo.Family.HasFlag(DeviceFamily.RuntimeLossy);
            licenseModel.BusOptionsEnabled = hardwareInfo.Family.HasFlag(DeviceFamily.Interface);
            licenseModel.CommunicationControllerOptions.CAN = 0;
            licenseModel.CommunicationControllerOptions.FlexRay = 0;
            licenseModel.CommunicationControllerOptions.FlexRaySelfSync = 0;
            licenseModel.OperatingSystemOptions.Windows = false;
            licenseModel.OperatingSystemOptions.Linux = false;
            licenseModel.OperatingSystemOptions.Xenomai = false;
            licenseModel.OperatingSystemOptions.LabView = false;

            // Only XCP families can enable controller and operating-system sections. For example,
            // Interface|XCP without Runtime or AppComm enables both and, with defaults on, takes
            // the hardware's controller counts and all four operating systems.
            if (hardwareInfo.Family.HasFlag(DeviceFamily.XCP))
            {
                licenseModel.CommunicationControllerOptionsEnabled =
                    !hardwareInfo.Family.HasFlag(DeviceFamily.Runtime) &&
                    !hardwareInfo.Family.HasFlag(DeviceFamily.AppComm);
                licenseModel.OperatingSystemOptionsEnabled =
                    !hardwareInfo.Family.HasFlag(DeviceFamily.Runtime) &&
                    !hardwareInfo.Family.HasFlag(DeviceFamily.AppComm);

                if (setDefaultValues)
                {
                    licenseModel.CommunicationControllerOptions.CAN = hardwareInfo.DefaultCANControllers;
                    licenseModel.CommunicationControllerOptions.FlexRay = hardwareInfo.DefaultFlexRayControllers;
                    licenseModel.CommunicationControllerOptions.FlexRaySelfSync =
                        hardwareInfo.DefaultFlexRaySelfSyncControllers;
                    licenseModel.OperatingSystemOptions.Windows = true;
                    licenseModel.OperatingSystemOptions.Linux = true;
                    licenseModel.OperatingSystemOptions.Xenomai = true;
                    licenseModel.OperatingSystemOptions.LabView = true;
                }
            }
            else
            {
                licenseModel.CommunicationControllerOptionsEnabled = false;
                licenseModel.OperatingSystemOptionsEnabled = false;
            }

            // HasFlag with a combined mask is true only when both Runtime and RuntimeOnly are set.
            // In that case runtime is enabled and firmware is disabled, overriding the earlier
            // assignments, RuntimeLossy included.
            if (hardwareInfo.Family.HasFlag(DeviceFamily.Runtime | DeviceFamily.RuntimeOnly))
            {
                licenseModel.RuntimeOptionsEnabled = true;
                licenseModel.FirmwareOptionsEnabled = false;
            }

            // An Unknown family enables every section so that nothing is hidden for unmapped
            // hardware.
            if (hardwareInfo.Family == DeviceFamily.Unknown)
            {
                licenseModel.FirmwareOptionsEnabled = true;
                licenseModel.RuntimeOptionsEnabled = true;
                licenseModel.BusOptionsEnabled = true;
                licenseModel.CommunicationControllerOptionsEnabled = true;
                licenseModel.OperatingSystemOptionsEnabled = true;
            }
        }

        /// <summary>
        /// Returns a fresh T whose enabled flags match the hardware type. Defaults are applied only
        /// when requested.
        /// </summary>
        private ILicenseModel Create(HardwareType hardwareType, bool setDefaultValues = false)
        {
            T licenseModel = new T();

            Change(licenseModel, hardwareType, setDefaultValues);

            return licenseModel;
        }

        private void HandleOldFormat(TelvilinElectronicsLicenseFile licenseFile, ILicenseModel licenseModel)
        {
            IHardwareInfo hardwareInfo = hardwareInfoMapping.GetHardwareInfo(licenseModel.HardwareType);
            // && binds tighter than ||. The flag is set when the family is exactly XCP with no
            // other bits and the hardware info was found, or when the type is
            // FlexRayBusModuleCANFD.
            bool isSelfSyncController = hardwareInfo != null && hardwareInfo.Family == DeviceFamily.XCP ||
                                        licenseModel.HardwareType == HardwareType.FlexRayBusModuleCANFD;
            FlexRay flexray = Get<FlexRay>(licenseFile.Features, ItemsChoiceType.FlexRay);
            // A legacy FlexRay count is used only when the new format gave 0 and the count is
            // marked as specified. A self-sync controller then gets 1 self-sync slot if the count
            // is above 0.
            if (flexray != null && licenseModel.CommunicationControllerOptions.FlexRay == 0 && flexray.countSpecified)
            {
                licenseModel.CommunicationControllerOptions.FlexRay = (uint)flexray.count;
                if (isSelfSyncController && licenseModel.CommunicationControllerOptions.FlexRaySelfSync == 0)
                {
                    licenseModel.CommunicationControllerOptions.FlexRaySelfSync = (uint)(flexray.count > 0 ? 1 : 0);
                }
            }

            CAN can = Get<CAN>(licenseFile.Features, ItemsChoiceType.CAN);
            if (can != null && licenseModel.CommunicationControllerOptions.CAN == 0 && can.countSpecified)
            {
                licenseModel.CommunicationControllerOptions.CAN = (uint)can.count;
            }

            // Legacy software entries can only turn operating systems on, never off. LabView has
            // no legacy field.
            Software software = Get<Software>(licenseFile.Features, ItemsChoiceType.Software);
            if (software != null)
            {
                if (software.WindowsSpecified && software.Windows > 0)
                {
                    licenseModel.OperatingSystemOptions.Windows = true;
                }

                if (software.LinuxSpecified && software.Linux > 0)
                {
                    licenseModel.OperatingSystemOptions.Linux = true;
                }

                if (software.XenomaiSpecified && software.Xenomai > 0)
                {
                    licenseModel.OperatingSystemOptions.Xenomai = true;
                }
            }
        }
    }
}
