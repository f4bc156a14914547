/*
 * Plain user control whose constructor just loads its XAML; everything it shows comes from that
 * markup.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;

namespace CytaRen.Views
{
    public class DevicesView : UserControl
    {
        public DevicesView()
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
