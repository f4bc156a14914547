/*
 * Maps a bound value to 0.2 when it is a DeviceUpdateViewModel and 1 otherwise, for one-way
 * Avalonia bindings.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;
using CytaRen.ViewModels;

namespace CytaRen.Converters;

public class IsDeviceUpdateViewModelConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Both branches share the type double, so this returns a boxed 1.0 rather than an integer
        // 1.
        return value is DeviceUpdateViewModel ? 0.2 : 1;
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Converting back is unsupported, so binding targets must not push values back through
        // this converter.
        throw new NotImplementedException();
    }
}
