using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Avalonia.Data.Converters;

namespace SYRAVEX.Avalonia
{
    /// <summary>
    /// Shows an enum value by its [Description] text, or by its name when it has none. Other values
    /// pass through unchanged.
    /// </summary>
    public class EnumDescriptionConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is Enum enumValue)
            {
                var description = enumValue.GetType().GetField(enumValue.ToString())?.GetCustomAttribute<DescriptionAttribute>();
                return description?.Description ?? enumValue.ToString();
            }

            return value;
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
