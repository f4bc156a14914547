/*
 * Code-behind whose constructor loads the matching XAML; everything else comes from its
 * ViewFileLoadingSupport base, tied by type to FlexDeviceFirmwareUpdateViewModel.
 */
using Avalonia.Markup.Xaml;
using CytaRen.ViewModels;

namespace CytaRen.Views
{
    public class FlexDeviceFirmwareUpdateView : ViewFileLoadingSupport<FlexDeviceFirmwareUpdateViewModel>
    {
        public FlexDeviceFirmwareUpdateView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
