/*
 * Code-behind for a user control that builds its visual tree from the matching XAML when
 * constructed.
 */
using Avalonia.Markup.Xaml;

namespace GarveRen.Avalonia.Views
{
    public partial class OperatingSystemOptionsView : global::Avalonia.Controls.UserControl
    {
        public OperatingSystemOptionsView()
        {
            // Loads the markup before anything else touches the control's children.
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
