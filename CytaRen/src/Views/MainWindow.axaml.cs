using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using CytaRen.ViewModels;
using ReactiveUI;
using SYRAVEX.Avalonia.ViewModels;

namespace CytaRen.Views
{
    /// <summary>
    /// Hosts the device list and the screen opened over it, shows the About dialog in the dialog
    /// host, and refuses to close while a screen is busy.
    /// </summary>
    public class MainWindow : ReactiveWindow<MainWindowViewModel>
    {
        public MainWindow()
        {
            InitializeComponent();
            this.WhenActivated(d => d(ViewModel!.ShowAboutDialog.RegisterHandler(ShowAboutDialog)));
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        private async Task ShowAboutDialog(IInteractionContext<AboutViewModel, System.Reactive.Unit?> interaction)
        {
            var dialogHost = this.FindControl<DialogHost.DialogHost>("MainDialogHost")!;
            interaction.Input.Close = ReactiveCommand.Create(() => dialogHost.CloseDialogCommand.Execute(null));
            await DialogHost.DialogHost.Show(interaction.Input, "MainDialogHost");
            interaction.SetOutput(null);
        }

        protected override void OnClosing(WindowClosingEventArgs e)
        {
            if (DataContext is IClosing { CanClose: false })
            {
                e.Cancel = true;
            }

            base.OnClosing(e);
        }
    }
}
