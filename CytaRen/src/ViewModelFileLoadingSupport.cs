/*
 * Base for view models that load a file. The Load command asks the view for a file name through
 * the ShowOpenFileDialog interaction and passes the answer to the subclass's HandleFile.
 */
using SYRAVEX.Avalonia.ViewModels;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace CytaRen
{
    public abstract class ViewModelFileLoadingSupport : ViewModelBase
    {
        protected ViewModelFileLoadingSupport()
        {
            // The interaction is created after the command, but it is not read until the command
            // runs.
            Load = ReactiveCommand.CreateFromTask(OpenFileAsync);
            ShowOpenFileDialog = new Interaction<Unit, string>();
        }

        public ReactiveCommand<Unit, Unit> Load { get; }

        public Interaction<Unit, string> ShowOpenFileDialog { get; }

        async Task OpenFileAsync()
        {
            // Waits until a view handler supplies the file name.
            var file = await ShowOpenFileDialog.Handle(Unit.Default);

            HandleFile(file);
        }

        public abstract void HandleFile(string fileName);

        public virtual List<string> Extensions => new List<string>();

        public virtual string ExtensionName => string.Empty;
    }
}
