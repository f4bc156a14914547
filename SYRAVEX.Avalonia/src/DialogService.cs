using System;
using System.Threading.Tasks;
using SYRAVEX.Avalonia.ViewModels;

namespace SYRAVEX.Avalonia
{
    /// <summary>
    /// Shows a MessageBoxViewModel in its DialogHost; the application's data templates turn it into a
    /// MessageBoxView, whose buttons close the host with their caption.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly string dialogHostIdentifier;

        public DialogService(string dialogHostIdentifier)
        {
            this.dialogHostIdentifier = dialogHostIdentifier;
        }

        public async Task<MessageBoxResult> ShowMessageBox(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            var result = await DialogHost.DialogHost.Show(new MessageBoxViewModel(title, message, buttons, icon), dialogHostIdentifier);
            // A dialog closed without a button counts as cancelled.
            return result is string caption ? Enum.Parse<MessageBoxResult>(caption) : MessageBoxResult.Cancel;
        }
    }
}
