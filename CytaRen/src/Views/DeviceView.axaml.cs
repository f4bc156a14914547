/*
 * User control with no behavior of its own: the constructor only loads its XAML markup, which
 * supplies all layout and bindings.
 */
using Avalonia.Controls;
using Avalonia.Controls.Converters;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Themes.Fluent;
using ReactiveUI;

namespace CytaRen.Views
{
    public class DeviceView : UserControl
    {
        public DeviceView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
