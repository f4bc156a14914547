using System.Threading.Tasks;

namespace SYRAVEX.Avalonia
{
    public interface IDialogService
    {
        /// <summary>
        /// Shows a message box and completes with the button pressed.
        /// </summary>
        Task<MessageBoxResult> ShowMessageBox(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
