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
using Avalonia.Media;
using System;
using SYRAVEX.Avalonia.ViewModels;

namespace SYRAVEX.Avalonia.Views
{
    /// <summary>
    /// The title, icon, message and button visibility come from the DataContext through bindings,
    /// and each button closes the enclosing DialogHost with its caption as result. Code-behind puts
    /// the text of CopyToClipboard (Ctrl+C) on the clipboard.
    /// </summary>
    public partial class MessageBoxView : UserControl
    {
        public MessageBoxView()
        {
            this.InitializeComponent();
        }
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        protected override void OnDataContextChanged(EventArgs e)
        {
            base.OnDataContextChanged(e);
            if (DataContext is MessageBoxViewModel viewModel)
            {
                viewModel.CopyToClipboard.Subscribe(text => TopLevel.GetTopLevel(this)?.Clipboard?.SetTextAsync(text));
            }
        }
    }
}
