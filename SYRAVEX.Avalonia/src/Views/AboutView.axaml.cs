using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace SYRAVEX.Avalonia.Views
{
    /// <summary>
    /// Shows an AboutViewModel; its Close button runs the view model's Close command, which the
    /// code showing the view sets.
    /// </summary>
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
