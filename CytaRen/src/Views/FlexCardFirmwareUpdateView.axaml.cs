/*
 * Avalonia control whose constructor loads its XAML markup through AvaloniaXamlLoader, typed by
 * its generic base to FlexCardFirmwareUpdateViewModel.
 */
#pragma warning disable 1591
namespace CytaRen.Views {
    using global::System;
    using Avalonia.Metadata;
    using Avalonia.Controls;
    using Avalonia.Media;
    using Avalonia.Styling;
    using Avalonia;
    using Avalonia.Data;
    using CytaRen.ViewModels;

    public class FlexCardFirmwareUpdateView : ViewFileLoadingSupport<FlexCardFirmwareUpdateViewModel> {
        public FlexCardFirmwareUpdateView() {
            this.InitializeComponent();
        }
        /// <summary>
        /// Passing false skips the XAML load, so the control gets none of its markup-defined
        /// content.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true) {
            if (loadXaml) {
                global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
            }
        }
    }
}
#pragma warning restore 1591
