/*
 * Shows a DateTime as local time text for one-way bindings; other values and non-string targets
 * pass through unchanged.
 */
using Avalonia.Data;
using Avalonia.Data.Converters;
using System;
using System.Globalization;

namespace GarveRen.Avalonia
{
    public class UtcToLocalDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(string) && value != null && value is DateTime)
            {
                // ToLocalTime treats an Unspecified Kind as UTC and leaves Local values as they
                // are. The text uses CurrentCulture, not the culture argument.
                return ((DateTime)value).ToLocalTime().ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
