// Stand-in for Material.Styles.Assists.TextFieldAssist (Material.Avalonia is not served): the Label of
// a text box is shown as its (floating) watermark.
using Avalonia;
using Avalonia.Controls;

namespace Material.Styles.Assists
{
    public static class TextFieldAssist
    {
        public static readonly AttachedProperty<string> LabelProperty =
            AvaloniaProperty.RegisterAttached<TextBox, string>("Label", typeof(TextFieldAssist));

        static TextFieldAssist()
        {
            LabelProperty.Changed.AddClassHandler<TextBox>((textBox, e) => textBox.Watermark = (string)e.NewValue);
        }

        public static string GetLabel(TextBox element) => element.GetValue(LabelProperty);

        public static void SetLabel(TextBox element, string value) => element.SetValue(LabelProperty, value);
    }
}
