/*
 * Renders an ILicenseModel as readable option text for one-way bindings by passing it to
 * Humanizer.HumanizeOptions; every other value passes through unchanged.
 */
using System;
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;
using GarveRen.Core;

namespace GarveRen.Avalonia
{
    public class LicenseOptionsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(string) && value != null && value is ILicenseModel)
            {
                // Only a boxed bool parameter selects runtime-only output. A missing or non-bool
                // parameter, such as the string "True", gives the full list.
                if (parameter is bool onlyRuntimeOptions)
                {
                    return Humanizer.HumanizeOptions(value as ILicenseModel, onlyRuntimeOptions);
                }
                else
                {
                    return Humanizer.HumanizeOptions(value as ILicenseModel, false);
                }
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Option text cannot be turned back into a license model.
            throw new NotSupportedException();
        }
    }
}
