// Stand-in for Material.Styles.Converters.DateTimeToOffsetConverter (Material.Avalonia is not served):
// converts a DateTimeOffset to its DateTime and back.
using System;
using System.Globalization;
using Avalonia.Data.Converters;

namespace Material.Styles.Converters
{
    public class DateTimeToOffsetConverter : IValueConverter
    {
        public static readonly DateTimeToOffsetConverter Instance = new();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTimeOffset offset ? offset.DateTime : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime dateTime ? new DateTimeOffset(dateTime) : value;
        }
    }
}
