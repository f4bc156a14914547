/*
 * Formats an int year count as license duration text for one-way bindings, where -1 means
 * lifetime. Non-int values pass through unchanged.
 */
using System;
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace GarveRen.Avalonia
{
    public class YearOptionsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is int years)
            {
                if (years == -1)
                {
                    return "Lifetime";
                }
                // Zero and one keep the singular "year"; 3, for example, gives "+3 years".
                if (years == 0)
                {
                    return "+0 year";
                }
                else if (years == 1)
                {
                    return "+1 year";
                }
                else if (years > 0)
                {
                    return $"+{years} years";
                }
                else
                {
                    // Negative values other than -1, such as -2, become an empty string.
                    return string.Empty;
                }
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Because this throws, bindings that use this converter must stay one-way.
            throw new NotSupportedException();
        }
    }
}
