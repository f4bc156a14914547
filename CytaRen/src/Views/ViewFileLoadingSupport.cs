/*
 * Base view for controls whose view model loads files. Dropped text or file names are passed to
 * the view model's HandleFile. While the view is active, it answers the view model's open-file
 * interaction with a file dialog, and that registration is disposed when the view deactivates.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.ReactiveUI;
using CytaRen.ViewModels;
using ReactiveUI;

namespace CytaRen.Views;

public class ViewFileLoadingSupport<TViewModel> : ReactiveUserControl<TViewModel>
    where TViewModel : ViewModelFileLoadingSupport
{
    public ViewFileLoadingSupport()
    {
        AddHandler(DragDrop.DropEvent, Drop);
        AddHandler(DragDrop.DragOverEvent, DragOver);

        this.WhenActivated(d =>
            d(ViewModel!.ShowOpenFileDialog.RegisterHandler(ShowOpenFileDialog)));
    }

    private void DragOver(object? sender, DragEventArgs e)
    {
        // Keeps only the Copy and Link effects the source offers. It then refuses drops that carry
        // neither text nor file names.
        e.DragEffects &= (DragDropEffects.Copy | DragDropEffects.Link);

        if (!e.Data.Contains(DataFormats.Text) && !e.Data.Contains(DataFormats.FileNames))
            e.DragEffects = DragDropEffects.None;
    }

    private void Drop(object? sender, DragEventArgs e)
    {
        // Text takes precedence over file names when both are present, and only the first file
        // name is used.
        if (e.Data.Contains(DataFormats.Text))
        {
            ViewModel!.HandleFile(e.Data.GetText()!);
            e.Handled = true;
            return;
        }

        if (e.Data.Contains(DataFormats.FileNames))
        {
            ViewModel!.HandleFile(e.Data.GetFileNames()!.FirstOrDefault()!);
            e.Handled = true;
        }
    }

    private async Task ShowOpenFileDialog(IInteractionContext<Unit, string?> interaction)
    {
        var dialog = new OpenFileDialog()
        {
            Filters =
            {
                new FileDialogFilter
                {
                    Extensions = ViewModel!.Extensions,
                    Name = ViewModel.ExtensionName
                }
            },
            AllowMultiple = false
        };

        var result = await dialog.ShowAsync(FindMainWindow(this));
        // Returns the first chosen path, or null when the dialog gives no result.
        interaction.SetOutput(result?.FirstOrDefault());
    }

    /// <summary>
    /// Walks up the Parent chain recursively and returns the first Window found. It returns null
    /// when a parent is not a Control or the top of the chain is reached.
    /// </summary>
    protected Window? FindMainWindow(Control? control)
    {
        if (control == null)
            return null;

        if (control.Parent is Window window)
            return window;

        return FindMainWindow(control.Parent as Control);
    }
}
