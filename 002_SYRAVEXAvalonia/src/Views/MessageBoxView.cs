using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Controls;
using Avalonia.Logging;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Controls.Shapes;
using Avalonia.Data.Core;
using Avalonia.Diagnostics;
using Avalonia.Input;
using Avalonia.Input.Raw;
using Avalonia.Markup.Data;
using Avalonia.Markup.Parsers;
using Avalonia.Platform;
using Avalonia.Rendering;
using Avalonia.VisualTree;
using Avalonia.Styling;
using Avalonia.Controls.Shapes;
using Avalonia.Media;

namespace SYRAVEX.Avalonia.Views
{
    /// <summary>
    /// Code-behind only loads the markup; the title, icon, message and button visibility come from
    /// the DataContext through bindings, and each button closes the enclosing DialogHost with its
    /// caption as result.
    /// </summary>
    public class MessageBoxView : UserControl
    {
        public MessageBoxView()
        {
            this.InitializeComponent();
        }
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
