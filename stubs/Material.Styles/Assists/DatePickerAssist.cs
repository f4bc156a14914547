// Stand-in for Material.Styles.Assists.DatePickerAssist (Material.Avalonia is not served): the date
// format a date picker is given.
using Avalonia;
using Avalonia.Controls;

namespace Material.Styles.Assists
{
    public static class DatePickerAssist
    {
        public static readonly AttachedProperty<string> DateTimeFormatProperty =
            AvaloniaProperty.RegisterAttached<DatePicker, string>("DateTimeFormat", typeof(DatePickerAssist));

        public static string GetDateTimeFormat(DatePicker element) => element.GetValue(DateTimeFormatProperty);

        public static void SetDateTimeFormat(DatePicker element, string value) => element.SetValue(DateTimeFormatProperty, value);
    }
}
