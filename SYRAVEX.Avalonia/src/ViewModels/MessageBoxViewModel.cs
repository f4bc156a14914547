using System.Reactive;
using Avalonia.Media;
using ReactiveUI;

namespace SYRAVEX.Avalonia.ViewModels
{
    /// <summary>
    /// What MessageBoxView shows. CopyToClipboard yields the text to copy; the view puts it on the
    /// clipboard.
    /// </summary>
    public class MessageBoxViewModel : ViewModelBase
    {
        public MessageBoxViewModel(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Title = title;
            Message = message;
            HasIcon = icon != MessageBoxIcon.None;
            // The icon art is missing, so every icon is a blank placeholder: no geometry.
            Icon = null;
            OkButton = buttons.HasFlag(MessageBoxButtons.Ok);
            YesButton = buttons.HasFlag(MessageBoxButtons.Yes);
            NoButton = buttons.HasFlag(MessageBoxButtons.No);
            AbortButton = buttons.HasFlag(MessageBoxButtons.Abort);
            CancelButton = buttons.HasFlag(MessageBoxButtons.Cancel);
            CopyToClipboard = ReactiveCommand.Create(() => $"{Title}\n{Message}");
        }

        public string Title { get; }
        public string Message { get; }
        public Geometry? Icon { get; }
        public bool HasIcon { get; }
        public bool OkButton { get; }
        public bool YesButton { get; }
        public bool NoButton { get; }
        public bool AbortButton { get; }
        public bool CancelButton { get; }
        public double MaxWidth { get; } = 600;
        public ReactiveCommand<Unit, string> CopyToClipboard { get; }
    }
}
