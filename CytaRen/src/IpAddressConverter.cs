using System;
using System.Globalization;
using System.Net;
using Avalonia.Data.Converters;

namespace CytaRen
{
  /// <summary>
  /// True for a unit that has an IP address. Cards carry IPAddress.None, so their IP line and
  /// diagnosis page stay hidden.
  /// </summary>
  public class IpAddressConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value is IPAddress address && !address.Equals(IPAddress.None);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
