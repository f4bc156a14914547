// Stand-in for DialogHost.Avalonia's DialogHost control (the package is served only for Avalonia 12).
// Only what the project uses: Identifier, CloseDialogCommand and the static Show. The dialog is shown
// as an overlay inside the host's own template (Styles.xaml), so views inside it find the host as a
// visual ancestor, and its first focusable element takes the focus.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace DialogHost
{
    public class DialogHost : ContentControl
    {
        private static readonly Dictionary<string, DialogHost> LoadedInstances = new();

        public static readonly StyledProperty<string> IdentifierProperty =
            AvaloniaProperty.Register<DialogHost, string>(nameof(Identifier));

        public static readonly StyledProperty<bool> IsOpenProperty =
            AvaloniaProperty.Register<DialogHost, bool>(nameof(IsOpen));

        public static readonly StyledProperty<object> DialogContentProperty =
            AvaloniaProperty.Register<DialogHost, object>(nameof(DialogContent));

        private TaskCompletionSource<object> openDialog;
        private ContentPresenter dialogContentPresenter;

        public DialogHost()
        {
            CloseDialogCommand = new CloseCommand(this);
        }

        public string Identifier
        {
            get => GetValue(IdentifierProperty);
            set => SetValue(IdentifierProperty, value);
        }

        public bool IsOpen
        {
            get => GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public object DialogContent
        {
            get => GetValue(DialogContentProperty);
            set => SetValue(DialogContentProperty, value);
        }

        /// <summary>
        /// Closes the open dialog; the command parameter becomes the result of Show.
        /// </summary>
        public ICommand CloseDialogCommand { get; }

        /// <summary>
        /// Shows content in the loaded host with the given identifier and completes with the
        /// parameter the dialog is closed with.
        /// </summary>
        public static Task<object> Show(object content, string identifier)
        {
            if (identifier == null || !LoadedInstances.TryGetValue(identifier, out var host))
            {
                throw new InvalidOperationException($"No loaded DialogHost has the Identifier '{identifier}'.");
            }

            host.openDialog = new TaskCompletionSource<object>();
            host.DialogContent = content;
            host.IsOpen = true;
            Dispatcher.UIThread.Post(host.FocusDialog, DispatcherPriority.Loaded);
            return host.openDialog.Task;
        }

        protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
        {
            base.OnApplyTemplate(e);
            dialogContentPresenter = e.NameScope.Find<ContentPresenter>("PART_DialogContentPresenter");
        }

        protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnAttachedToVisualTree(e);
            if (Identifier != null)
            {
                LoadedInstances[Identifier] = this;
            }
        }

        protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnDetachedFromVisualTree(e);
            if (Identifier != null && LoadedInstances.TryGetValue(Identifier, out var host) && host == this)
            {
                LoadedInstances.Remove(Identifier);
            }
        }

        private void FocusDialog()
        {
            dialogContentPresenter?.GetVisualDescendants().OfType<InputElement>()
                .FirstOrDefault(x => x.Focusable && x.IsEffectivelyVisible && x.IsEffectivelyEnabled)?.Focus();
        }

        private void Close(object result)
        {
            var dialog = openDialog;
            openDialog = null;
            IsOpen = false;
            DialogContent = null;
            dialog?.TrySetResult(result);
        }

        private sealed class CloseCommand : ICommand
        {
            private readonly DialogHost host;

            public CloseCommand(DialogHost host)
            {
                this.host = host;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => host.Close(parameter);
        }
    }
}
