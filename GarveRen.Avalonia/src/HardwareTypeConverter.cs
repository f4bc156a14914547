/*
 * Turns a HardwareType into display text for bindings. The constructor fills two lookup tables
 * from the IHardwareInfoMapping service that Splat's Locator supplies. Convert reads the name
 * table when the converter parameter is null, and the additional-info table when a parameter is
 * given.
 */
using Avalonia.Data.Converters;
using SYRAVEXDevice.Infos;
using Splat;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GarveRen.Avalonia
{
    public class HardwareTypeConverter : IValueConverter
    {
        private Dictionary<HardwareType, string> hardwareTypeToName = new Dictionary<HardwareType, string>();
        private Dictionary<HardwareType, string> hardwareTypeAdditionalInfo = new Dictionary<HardwareType, string>();

        public HardwareTypeConverter()
        {
            // The mapping service must be registered with Locator before this converter is
            // created, because it is used straight away.
            var hardwareInfoMapping = Locator.Current.GetService<IHardwareInfoMapping>();

            // Unknown is seeded first, so if the mapping also lists Unknown, the loop overwrites
            // these entries.
            hardwareTypeToName[HardwareType.Unknown] = "Generic";
            hardwareTypeAdditionalInfo[HardwareType.Unknown] = "Allows to set all options";

            foreach (var hwType in hardwareInfoMapping.GetSupportedHardwareTypes())
            {
                var hwInfo = hardwareInfoMapping.GetHardwareInfo(hwType);
                if (hwInfo != null)
                {
                    hardwareTypeToName[hwType] = hwInfo.DisplayName;
                    hardwareTypeAdditionalInfo[hwType] = hwInfo.ReferenceNumber;
                }
                else
                {
                    // Without info, only a name is stored, so an additional-info lookup for this
                    // type misses and Convert returns the raw value.
                    hardwareTypeToName[hwType] = hwType.ToString();
                }
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For string targets the value is cast to HardwareType, so it must be one. The
            // parameter's content is never read; only whether it is null matters.
            if (targetType == typeof(string) && 
                parameter == null && 
                this.hardwareTypeToName.TryGetValue((HardwareType)value, out string result))
            {
                return result;
            }
            else if (targetType == typeof(string) &&
                parameter != null &&
                this.hardwareTypeAdditionalInfo.TryGetValue((HardwareType)value, out string info))
            {
                return info;
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
