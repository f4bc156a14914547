/*
 * Code-behind for the license communication controller options view; construction loads the
 * matching XAML markup and does nothing else.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace GarveRen.Avalonia.Views
{
    public partial class LicenseCommunicationControllerOptionsView : UserControl
    {
        public LicenseCommunicationControllerOptionsView()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
