/*
 * Code-behind whose constructor builds the view by loading its matching XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace CytaRen.Views
{
    public class ConfigureScanView : UserControl
    {
        public ConfigureScanView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
