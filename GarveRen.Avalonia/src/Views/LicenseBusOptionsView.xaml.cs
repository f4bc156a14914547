/*
 * Code-behind for the license bus options view; constructing it only loads its XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace GarveRen.Avalonia.Views
{
    public partial class LicenseBusOptionsView : UserControl
    {
        public LicenseBusOptionsView()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
