/*
 * Code-behind for a ReactiveUI view that answers its view model's save-file request with a native
 * save dialog and narrows drag-over effects to text or file-name payloads.
 */
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using ReactiveUI;
using System.Collections.Generic;
using Avalonia.Input;
using System.Linq;

namespace CytaRen.Views
{
    public class DeviceUpdateView : ViewFileLoadingSupport<CytaRen.ViewModels.DeviceUpdateViewModel>
    {
        public DeviceUpdateView()
        {
            InitializeComponent();
            this.WhenActivated(
                d =>
                {
                    // Passing the registration to d ties it to activation, so the handler is
                    // removed when the view deactivates.
                    d(ViewModel.ShowSaveFileDialog.RegisterHandler(ShowSaveFileDialog));
                });
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        private void DragOver(object sender, DragEventArgs e)
        {
            // Keeps only the copy and link bits the drag source allows; move is never offered.
            e.DragEffects = e.DragEffects & (DragDropEffects.Copy | DragDropEffects.Link);

            // Payloads carrying neither text nor file names are refused.
            if (!e.Data.Contains(DataFormats.Text) && !e.Data.Contains(DataFormats.FileNames))
                e.DragEffects = DragDropEffects.None;
        }

        private async Task ShowSaveFileDialog(IInteractionContext<string, string?> interaction)
        {
            var dialog = new SaveFileDialog();
            dialog.Filters.Add(new FileDialogFilter()
            {
                Extensions = new List<string>()
                {
                    "lic", "xml", "*"
                },
                Name = "License Files"
            });
            dialog.DefaultExtension = "lic";
            // The interaction's input becomes the suggested file name; the chosen path, or null on
            // cancel, is returned as output.
            dialog.InitialFileName = interaction.Input;
            var result = await dialog.ShowAsync(FindMainWindow(this));
            interaction.SetOutput(result);
        }
    }
}
